/*
 * Wraps a rule-engine user function as a flat resource. Its ID and display name both come from the
 * display name of the function's inner binding, and its member name comes from the outer binding.
 */
using System;
using Microsoft.RuleEngine;

namespace Fennoro.BRE.REST.Resources
{
    public class Action
    {
        private string DisplayName;

        private string MemberName;


        private UserFunction uf;

        private String _id;


        #region Constructors

        /// <summary>
        /// Leaves every field null; only the other constructor fills them.
        /// </summary>
        public Action() { }

        /// <summary>
        /// Reads the binding values once here, so the read-only properties keep these copies even
        /// if the user function changes later.
        /// </summary>
        public Action(Microsoft.RuleEngine.UserFunction userFunct)
        {
            this.uf = userFunct;
            ID = this.uf.Binding.Binding.DisplayName; 
            DisplayName = this.uf.Binding.Binding.DisplayName;
            MemberName = this.uf.Binding.MemberName;
        }



        #endregion

        #region Properties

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

        public String displayname
        {
            get
            {
                return this.DisplayName;
            }
        }

        public String membername
        {
            get
            {
                return this.MemberName;
            }
        }


        #endregion

  
    }
}
