// Stand-in for the business rules engine's rule store (Microsoft.RuleEngine): vocabularies and
// policies are read from RuleStore.xml beside this assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.RuleEngine
{
    public class RuleStore
    {
        private readonly XElement store;

        /// <summary>
        /// Reads RuleStore.xml as it is now.
        /// </summary>
        public RuleStore()
        {
            store = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(RuleStore).Assembly.Location), "RuleStore.xml")).Root;
        }

        /// <summary>
        /// Every version of every policy.
        /// </summary>
        public List<RuleSetInfo> GetRuleSets()
        {
            return store.Elements("Policy").Select(p => new RuleSetInfo(p)).ToList();
        }

        /// <summary>
        /// The rules of that policy version: each condition compares, and each action sets, the
        /// field that its vocabulary definition selects.
        /// </summary>
        public RuleSet GetRuleSet(RuleSetInfo ruleSetInfo)
        {
            XElement policy = store.Elements("Policy").Single(p => new RuleSetInfo(p).IsVersionOf(ruleSetInfo));
            return new RuleSet
            {
                Rules = policy.Elements("Rule").Select(r => new Rule
                {
                    Name = (string)r.Attribute("Name"),
                    Priority = (int)r.Attribute("Priority"),
                    Active = (bool)r.Attribute("Active"),
                    Conditions = r.Elements("Condition").Select(c => Condition(c)).ToList(),
                    Actions = r.Elements("Action").Select(a => Action(a)).ToList()
                }).ToList()
            };
        }

        public VocabularyInfo GetVocabulary(string vocabularyId)
        {
            return new VocabularyInfo(store.Elements("Vocabulary").Single(v => (string)v.Attribute("Id") == vocabularyId));
        }

        /// <summary>
        /// Compares its field with its value, linked to the field's vocabulary definition.
        /// </summary>
        private LogicalExpression Condition(XElement condition)
        {
            XElement definition = Definition(condition);
            return new LogicalExpression
            {
                Binding = Field(definition),
                Operator = (ComparisonOperator)Enum.Parse(typeof(ComparisonOperator), (string)condition.Attribute("Operator")),
                Value = (string)condition.Attribute("Value"),
                VocabularyLink = new VocabularyLink { VocabularyId = (string)definition.Parent.Attribute("Id"), DefinitionId = (string)definition.Attribute("Id") }
            };
        }

        /// <summary>
        /// Sets its field, which it names by the field's last XPath step, to its value.
        /// </summary>
        private UserFunction Action(XElement action)
        {
            XmlDocumentFieldBinding field = Field(Definition(action));
            return new UserFunction
            {
                Binding = new XmlDocumentMemberBinding { MemberName = field.Selector.Substring(field.Selector.LastIndexOf('/') + 1), Binding = field },
                Argument = (string)action.Attribute("Value")
            };
        }

        private XElement Definition(XElement conditionOrAction)
        {
            return store.Elements("Vocabulary").Elements("Definition").Single(d => (string)d.Attribute("Id") == (string)conditionOrAction.Attribute("Definition"));
        }

        private static XmlDocumentFieldBinding Field(XElement definition)
        {
            return new XmlDocumentFieldBinding
            {
                DisplayName = (string)definition.Attribute("Name"),
                DocumentType = (string)definition.Attribute("DocumentType"),
                Selector = (string)definition.Attribute("XPath")
            };
        }
    }

    /// <summary>
    /// Name, revision and change record of a policy version or a vocabulary.
    /// </summary>
    public abstract class RuleStoreItemInfo
    {
        internal RuleStoreItemInfo(XElement item)
        {
            Name = (string)item.Attribute("Name");
            Description = (string)item.Attribute("Description");
            MajorRevision = (int)item.Attribute("MajorRevision");
            MinorRevision = (int)item.Attribute("MinorRevision");
            ModifiedBy = (string)item.Attribute("ModifiedBy");
            ModifiedTime = (DateTime)item.Attribute("ModifiedTime");
            Published = (bool)item.Attribute("Published");
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public int MajorRevision { get; private set; }

        public int MinorRevision { get; private set; }

        public string ModifiedBy { get; private set; }

        public DateTime ModifiedTime { get; private set; }

        public bool Published { get; private set; }

        internal bool IsVersionOf(RuleStoreItemInfo other)
        {
            return Name == other.Name && MajorRevision == other.MajorRevision && MinorRevision == other.MinorRevision;
        }
    }

    public class RuleSetInfo : RuleStoreItemInfo
    {
        internal RuleSetInfo(XElement policy) : base(policy)
        {
        }
    }

    public class VocabularyInfo : RuleStoreItemInfo
    {
        internal VocabularyInfo(XElement vocabulary) : base(vocabulary)
        {
        }
    }
}
