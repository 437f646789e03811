/*
 * Exposes a rule set's metadata as a resource, copying description, name, revisions, modifier,
 * modification time and published flag from a RuleSetInfo at construction. Rules and facts are not
 * loaded then: each collection is fetched from BREContext.Current on first access and cached in a
 * field for later reads. Property changes pass through UpdateResource to the Update helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.RuleEngine;
using Fennoro.BRE.REST.Resources.Util;
using Fennoro.BizTalk.RFID.REST.Resources;

namespace Fennoro.BRE.REST.Resources
{
    public class Policy: IUpdatableResource
    {
        private string Description;

        private string Name;

        private int MajorRevision;

        private int MinorRevision;

        private String ModifiedBy;

        private DateTime ModifiedTime;

        private Boolean Published;

        /// <summary>
        /// Kept after construction as the key passed to BREContext when rules or facts are first
        /// requested.
        /// </summary>
        private RuleSetInfo rInfo;

        private List<Rule> rules;

        private List<Fact> facts;

        private String _id;

        #region Constructors

       /// <summary>
       /// Leaves rInfo and all metadata at their defaults; only the other constructor records a
       /// rule set for the lazy lookups.
       /// </summary>
       public Policy() { }

        public Policy(RuleSetInfo ruleInfo)
        {
            this.rInfo = ruleInfo;
            Description = rInfo.Description;
            Name = rInfo.Name;
            MajorRevision = rInfo.MajorRevision;
            MinorRevision = rInfo.MinorRevision;
            ModifiedBy = rInfo.ModifiedBy;
            ModifiedTime = rInfo.ModifiedTime;
            Published = rInfo.Published;
            // Reads the name property, which returns the Name field assigned above, so this line
            // must stay after that assignment; the ID then starts equal to the policy name.
            ID = name;
        }

        #endregion

        #region Proprieties

        public String ID {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        public String description
        {
            get
            {
                return this.Description;
            }
        }

        public String name
        {

            get
            {
                return this.Name;
            }
        }


        public int majorrevision
        {
            get
            {
                return this.MajorRevision;
            }
        }

        public int minorrevision
        {

            get
            {
                return this.MinorRevision;
            }
        }

        public String modifiedby
        {
            get
            {
                return this.ModifiedBy;
            }
        }

        public DateTime modifiedtime
        {
            get
            {
                return this.ModifiedTime;
            }
        }

        public Boolean published
        {
            get
            {
                return this.Published;
            }
        }

        public IQueryable<Rule> Rules
        {
            get
            {
                // Fetches only while the field is null, so later reads reuse the same list; every
                // call wraps it with AsQueryable.
                if (null == this.rules)
                    this.rules = BREContext.Current.GetPolicyRules(this.rInfo);

                return this.rules.AsQueryable();
            }

        }

        public IQueryable<Fact> Facts
        {
            get
            {
                // Same lazy pattern as Rules, keyed by the same rule set info.
                if (null == this.facts)
                    this.facts = BREContext.Current.GetPolicyFacts(this.rInfo);

                return this.facts.AsQueryable();
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// Hands the property change to the Update helper on this instance.
        /// </summary>
        public void UpdateResource(string propertyName, object value)
        {
            this.Update(propertyName, value);
        }

        public object UpdateUnderlyingObject(object baseObject)
        {
            return null;
        }
        #endregion

    }
}
