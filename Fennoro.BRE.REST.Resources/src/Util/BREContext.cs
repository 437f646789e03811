using System.Collections.Generic;
using System.Linq;
using Microsoft.RuleEngine;

namespace Fennoro.BRE.REST.Resources.Util
{
    /// <summary>
    /// Builds the lists the service exposes by reading the rule store. Each property read or call
    /// reads the store again; nothing is cached here.
    /// </summary>
    public class BREContext
    {
        /// <summary>
        /// Shared instance that Policy and Rule use to load their children on first access.
        /// </summary>
        public static BREContext Current = new BREContext();

        /// <summary>
        /// One entry per policy version in the rule store.
        /// </summary>
        public List<Policy> Policies
        {
            get { return new RuleStore().GetRuleSets().Select(info => new Policy(info)).ToList(); }
        }

        public List<Rule> GetPolicyRules(RuleSetInfo policyInfo)
        {
            return new RuleStore().GetRuleSet(policyInfo).Rules.Select(r => new Rule(r)).ToList();
        }

        /// <summary>
        /// One fact per XML document type that the policy's conditions and actions use, named
        /// after the policy so that it can be executed against it.
        /// </summary>
        public List<Fact> GetPolicyFacts(RuleSetInfo policyInfo)
        {
            return new RuleStore().GetRuleSet(policyInfo).Rules
                .SelectMany(r => r.Conditions.Select(c => c.Binding.DocumentType).Concat(r.Actions.Select(a => a.Binding.Binding.DocumentType)))
                .Distinct().Select(type => new Fact { ID = policyInfo.Name, FactType = type }).ToList();
        }

        public List<Action> GetRulesAction(Microsoft.RuleEngine.Rule rule)
        {
            return rule.Actions.Select(a => new Action(a)).ToList();
        }

        public List<Condition> GetRulesConditions(Microsoft.RuleEngine.Rule rule)
        {
            return rule.Conditions.Select(c => new Condition(c)).ToList();
        }

        /// <summary>
        /// The vocabularies that the rule's conditions link to.
        /// </summary>
        public List<Vocabulary> GetRulesVocabularies(Microsoft.RuleEngine.Rule rule)
        {
            RuleStore store = new RuleStore();
            return rule.Conditions.Select(c => c.VocabularyLink.VocabularyId).Distinct().Select(id => new Vocabulary(store.GetVocabulary(id))).ToList();
        }
    }
}
