using System.Linq;
using Fennoro.BRE.REST.Resources;
using Fennoro.BRE.REST.Resources.Util;

namespace Fennoro.DataServices
{
    /// <summary>
    /// The business rules service's entity sets, read from the rule store through
    /// BREContext.Current. Rules and their actions, conditions and vocabularies are reached by
    /// navigation from Policies.
    /// </summary>
    public class BREManagementServiceContext : UpdatableDataSource
    {
        public IQueryable<Policy> Policies
        {
            get { return BREContext.Current.Policies.AsQueryable(); }
        }

        /// <summary>
        /// Every policy's facts. A Fact posted here runs its policy over its XML.
        /// </summary>
        public IQueryable<Fact> Facts
        {
            get { return BREContext.Current.Policies.SelectMany(p => p.Facts).AsQueryable(); }
        }
    }
}
