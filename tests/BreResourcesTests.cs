/*
 * Tests the BRE REST resource classes through BREContext.Current, checking the listed policies,
 * their rules, conditions, vocabularies and facts against a fixed rule store that holds the
 * OrderApproval and ShipmentRouting policies. Execute runs a policy by building a Fact whose ID
 * names the policy and calling UpdateUnderlyingObject on it. That call hands back either the
 * resulting TypedXmlDocument or, as the failure test shows, the exception object itself rather
 * than throwing it.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Fennoro.BRE.REST.Resources;
using Fennoro.BRE.REST.Resources.Util;

namespace Fennoro.Tests
{
    [TestClass]
    public class BreResourcesTests
    {
        /// <summary>
        /// Single throws unless exactly one policy has that ID.
        /// </summary>
        private static Policy PolicyNamed(string name)
        {
            return BREContext.Current.Policies.Single(p => p.ID == name);
        }

        [TestMethod]
        public void PoliciesAreListedWithTheirMetadata()
        {
            CollectionAssert.AreEqual(new[] { "OrderApproval", "ShipmentRouting" }, BREContext.Current.Policies.Select(p => p.name).ToArray());
            Policy policy = PolicyNamed("OrderApproval");
            // Description and both revision numbers are joined into one string so a single
            // assertion checks them all: "1.2" is major revision 1, minor revision 2.
            Assert.AreEqual("Approves small orders and holds those of new customers 1.2", policy.description + " " + policy.majorrevision + "." + policy.minorrevision);
            // The "s" format gives a culture-independent sortable timestamp, so the comparison
            // does not depend on the machine's locale.
            Assert.AreEqual("FENNORO\\rules.admin 2026-11-20T08:45:00 True", policy.modifiedby + " " + policy.modifiedtime.ToString("s") + " " + policy.published);
        }

        [TestMethod]
        public void PolicyRulesCarryTheirPriorityAndActiveState()
        {
            // The order matters here: rules are expected in descending priority (20, 10, 5), and
            // the inactive RejectAllOrders rule is still listed.
            CollectionAssert.AreEqual(new[] { "RejectAllOrders 20 False", "ApproveSmallOrders 10 True", "HoldNewCustomerOrders 5 True" },
                PolicyNamed("OrderApproval").Rules.Select(r => r.ID + " " + r.priority + " " + r.active).ToArray());
        }

        [TestMethod]
        public void RuleActionsConditionsAndVocabulariesFollowItsVocabularyDefinitions()
        {
            Rule rule = PolicyNamed("ShipmentRouting").Rules.Single(r => r.name == "ExpressForUrgentOrders");
            var action = rule.Actions.Single();
            Assert.AreEqual("Shipping method ShippingMethod", action.displayname + " " + action.membername);
            Condition condition = rule.Conditions.Single();
            // The condition's ID is expected to read as its display text, with the XPath operand.
            Assert.AreEqual("/Order/Priority is equal to Urgent", condition.ID);
            Assert.AreEqual("6f1d2a40-3b5c-4d8e-9f10-2a3b4c5d6e01 b7e1c0a2-5d4f-4e3a-8c21-7f6e5d4c3b04", condition.vocabularyid + " " + condition.definitionid);
            Vocabulary vocabulary = rule.Vocabularies.Single();
            Assert.AreEqual("OrderVocabulary 1.1 True", vocabulary.name + " " + vocabulary.majorrevision + "." + vocabulary.minorrevision + " " + vocabulary.published);
        }

        [TestMethod]
        public void PolicyFactsAreOnePerDocumentTypeItsRulesUse()
        {
            // Each fact's ID is the policy name, and Shipment is expected ahead of Order.
            CollectionAssert.AreEqual(new[] { "ShipmentRouting Fennoro.Schemas.Shipment", "ShipmentRouting Fennoro.Schemas.Order" },
                PolicyNamed("ShipmentRouting").Facts.Select(f => f.ID + " " + f.FactType).ToArray());
            Assert.AreEqual(1, PolicyNamed("OrderApproval").Facts.Count());
        }

        /// <summary>
        /// The fact is passed to its own UpdateUnderlyingObject, so the result is whatever that
        /// call returns, success or failure.
        /// </summary>
        private static object Execute(string policy, string factInstance)
        {
            Fact fact = new Fact { ID = policy, FactType = "Fennoro.Schemas.Order", FactInstance = factInstance };
            return fact.UpdateUnderlyingObject(fact);
        }

        private static string StatusAfter(string total, string customerType)
        {
            // If execution failed, the cast throws InvalidCastException on the returned exception,
            // so such a failure fails the calling test.
            var result = (Microsoft.RuleEngine.TypedXmlDocument)Execute("OrderApproval", "<Order><Total>" + total + "</Total><Status>New</Status><CustomerType>" + customerType + "</CustomerType></Order>");
            return result.Document.SelectSingleNode("/Order/Status").InnerText;
        }

        [TestMethod]
        public void ExecutingAFactFiresTheActiveRulesThatHoldByPriority()
        {
            // 250 is below 1000 only as a number; the inactive rule would reject every order.
            Assert.AreEqual("Approved", StatusAfter("250", "Regular"));
            // Both active rules hold: the lower priority hold fires after the approval.
            Assert.AreEqual("OnHold", StatusAfter("250", "New"));
            // 5000 is not below 1000, so the approval rule does not fire, and a Regular customer
            // is not held, so Status stays New.
            Assert.AreEqual("New", StatusAfter("5000", "Regular"));
        }

        [TestMethod]
        public void FactsExecutedAtTheSameTimeAllSaveTheirResult()
        {
            object[] results = new object[16];
            Parallel.For(0, results.Length, i => results[i] = Execute("OrderApproval", "<Order><Total>250</Total><Status>New</Status></Order>"));
            // Passing result.ToString() as the message shows a returned exception's text when one
            // of the 16 parallel runs fails.
            foreach (object result in results)
                Assert.IsInstanceOfType(result, typeof(Microsoft.RuleEngine.TypedXmlDocument), result.ToString());
        }

        [TestMethod]
        public void ExecutingAFactReturnsTheFailureForAnUnknownPolicyOrMalformedXml()
        {
            // The failures are returned, not thrown: an unknown policy gives an ArgumentException
            // and an unclosed root element gives an XmlException.
            Assert.IsInstanceOfType(Execute("NoSuchPolicy", "<Order/>"), typeof(System.ArgumentException));
            Assert.IsInstanceOfType(Execute("OrderApproval", "<Order>"), typeof(XmlException));
        }
    }
}
