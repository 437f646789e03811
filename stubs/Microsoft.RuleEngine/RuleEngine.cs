// Stand-in for the business rules engine (Microsoft.RuleEngine): rules whose conditions compare a
// field of an XML document with a constant and whose actions set such a field, fired on a typed
// XML document by priority.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.RuleEngine
{
    public class Policy : IDisposable
    {
        private readonly RuleSet ruleSet;

        /// <summary>
        /// Loads the newest version of the named policy; an unknown name throws.
        /// </summary>
        public Policy(string policyName)
        {
            RuleStore store = new RuleStore();
            RuleSetInfo newest = store.GetRuleSets().Where(i => i.Name == policyName)
                .OrderByDescending(i => i.MajorRevision).ThenByDescending(i => i.MinorRevision).FirstOrDefault();
            if (newest == null)
                throw new ArgumentException("The policy '" + policyName + "' is not in the rule store.");
            ruleSet = store.GetRuleSet(newest);
        }

        /// <summary>
        /// Fires, highest priority first, every active rule whose conditions all hold on the
        /// document as it is passed in.
        /// </summary>
        public void Execute(TypedXmlDocument document)
        {
            List<Rule> agenda = ruleSet.Rules.Where(r => r.Active && r.Conditions.All(c => c.Evaluate(document)))
                .OrderByDescending(r => r.Priority).ToList();
            foreach (Rule rule in agenda)
                foreach (UserFunction action in rule.Actions)
                    action.Execute(document);
        }

        /// <summary>
        /// The rule set is plain managed memory here, so there is no engine resource to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class RuleSet
    {
        public List<Rule> Rules { get; internal set; }
    }

    public class Rule
    {
        public string Name { get; internal set; }

        public int Priority { get; internal set; }

        public bool Active { get; internal set; }

        public List<LogicalExpression> Conditions { get; internal set; }

        public List<UserFunction> Actions { get; internal set; }
    }

    public enum ComparisonOperator
    {
        EqualTo,
        GreaterThan,
        LessThan
    }

    /// <summary>
    /// Compares a document field with a constant: as numbers when both are numbers, else as text.
    /// </summary>
    public class LogicalExpression
    {
        public XmlDocumentFieldBinding Binding { get; internal set; }

        public VocabularyLink VocabularyLink { get; internal set; }

        internal ComparisonOperator Operator { get; set; }

        internal string Value { get; set; }

        /// <summary>
        /// False when the document is of another type or lacks the field.
        /// </summary>
        internal bool Evaluate(TypedXmlDocument document)
        {
            XmlNode field = Binding.Select(document);
            if (field == null)
                return false;
            double left, right;
            int comparison = double.TryParse(field.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out left)
                && double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out right)
                ? left.CompareTo(right) : string.CompareOrdinal(field.InnerText, Value);
            return Operator == ComparisonOperator.EqualTo ? comparison == 0
                : Operator == ComparisonOperator.GreaterThan ? comparison > 0 : comparison < 0;
        }

        /// <summary>
        /// For example "/Order/Total is less than 1000".
        /// </summary>
        public override string ToString()
        {
            return Binding.Selector + " is " + Regex.Replace(Operator.ToString(), "(?<=[a-z])(?=[A-Z])", " ").ToLowerInvariant() + " " + Value;
        }
    }

    public class VocabularyLink
    {
        public string VocabularyId { get; internal set; }

        public string DefinitionId { get; internal set; }
    }

    /// <summary>
    /// An action: sets the bound document field to its argument.
    /// </summary>
    public class UserFunction
    {
        public XmlDocumentMemberBinding Binding { get; internal set; }

        internal string Argument { get; set; }

        internal void Execute(TypedXmlDocument document)
        {
            XmlNode field = Binding.Binding.Select(document);
            if (field != null)
                field.InnerText = Argument;
        }
    }

    /// <summary>
    /// The member that an action sets: the element or attribute name of the field.
    /// </summary>
    public class XmlDocumentMemberBinding
    {
        public string MemberName { get; internal set; }

        public XmlDocumentFieldBinding Binding { get; internal set; }
    }

    /// <summary>
    /// A field of an XML document type, selected by XPath, under its vocabulary name.
    /// </summary>
    public class XmlDocumentFieldBinding
    {
        public string DisplayName { get; internal set; }

        public string DocumentType { get; internal set; }

        internal string Selector { get; set; }

        internal XmlNode Select(TypedXmlDocument document)
        {
            return document.DocumentType == DocumentType ? document.Document.SelectSingleNode(Selector) : null;
        }
    }

    /// <summary>
    /// An XML document asserted as a fact of the named document type.
    /// </summary>
    public class TypedXmlDocument
    {
        public TypedXmlDocument(string documentType, XmlNode document)
        {
            DocumentType = documentType;
            Document = document;
        }

        public string DocumentType { get; private set; }

        public XmlNode Document { get; private set; }
    }
}
