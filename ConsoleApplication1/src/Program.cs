/*
 * Fetches the service instances from a BizTalkOperations object, walks them with a non-generic
 * enumerator and casts each item to Instance before adding it to a typed list.
 */
using Microsoft.BizTalk.Operations;
using System.Collections;
using System.Collections.Generic;

namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {
            InstancesTest();
        }

        private static void InstancesTest()
        {
            BizTalkOperations objBTSOperations = new BizTalkOperations();
            IEnumerator svcInstances = objBTSOperations.GetServiceInstances().GetEnumerator();

            List<Instance> instanceInfo = new List<Instance>();

            while (svcInstances.MoveNext())
            {
                // The explicit cast throws InvalidCastException if any enumerated item is not an
                // Instance.
                Instance tmpInstance = (Instance)svcInstances.Current;
                instanceInfo.Add(tmpInstance);
            }
        }

    }
}
