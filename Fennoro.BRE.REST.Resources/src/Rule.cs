/*
 * Wraps an engine rule as a resource whose name, priority and active flag are copied once in the
 * constructor. Its actions, conditions and vocabularies are each requested from BREContext.Current
 * with the wrapped rule on first access. They are then cached per instance, so repeated reads
 * return the same underlying list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.RuleEngine;
using Fennoro.BRE.REST.Resources.Util;

namespace Fennoro.BRE.REST.Resources
{
    public  class Rule
    {
        private string Name;

        private int Priority;

        private Boolean Active;

        /// <summary>
        /// Kept after construction as the argument for the three lazy lookups.
        /// </summary>
        private Microsoft.RuleEngine.Rule rule; 
        
        private List<Action> actions;

        private List<Condition> conditions;

        private List<Vocabulary> vocabularies;

        private String _id;

        #region Constructors
        /// <summary>
        /// Leaves the wrapped rule unset, so there is no rule recorded for the lazy lookups to pass
        /// on.
        /// </summary>
        public Rule(){}

        public Rule(Microsoft.RuleEngine.Rule r)
        {
            this.rule = r;
            Name = rule.Name;
            Priority = rule.Priority;
            Active = rule.Active;
            // Must follow the Name assignment, since the name property reads that field; the ID
            // starts as the rule name.
            ID = name;
        }

        #endregion

        #region Propertes

        public String ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public String name
        {

            get
            {
                return this.Name;
            }
        }


        public int priority
        {
            get
            {
                return this.Priority;
            }
        }

  

        public Boolean active
        {
            get
            {
                return this.Active;
            }
        }

        public IQueryable<Action> Actions
        {

            get
            {
                // Loaded once per instance; later reads only wrap the cached list with
                // AsQueryable.
                if (null == this.actions)
                    this.actions = BREContext.Current.GetRulesAction(this.rule);

                return this.actions.AsQueryable();
            }
        }

        public IQueryable<Condition> Conditions
        {
            get
            {
                // Uses the same fetch-once caching as Actions, with its own field.
                if (null == this.conditions)
                    this.conditions = BREContext.Current.GetRulesConditions(this.rule);
                return this.conditions.AsQueryable();
            }
        }

        public IQueryable<Vocabulary> Vocabularies
        {
            get
            {
                if (null == this.vocabularies)
                    this.vocabularies = BREContext.Current.GetRulesVocabularies(this.rule);
                return this.vocabularies.AsQueryable();
            }
        }

        #endregion

    }
}
