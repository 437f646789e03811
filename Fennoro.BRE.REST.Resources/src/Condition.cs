/*
 * Wraps a rule-engine logical expression as a resource that exposes the definition and vocabulary
 * IDs of its vocabulary link, and uses the expression's string form as its ID.
 */
using System;
using Microsoft.RuleEngine;

namespace Fennoro.BRE.REST.Resources
{
    public class Condition
    {
        private string DefinitionID;

        private string VocabularyID;
       
        private LogicalExpression logExp;

        private String _id;


       #region Constructors

        /// <summary>
        /// Leaves all fields null, including the wrapped expression.
        /// </summary>
        public Condition() { }

        public Condition(LogicalExpression le)
        {
            this.logExp = le;
            DefinitionID = logExp.VocabularyLink.DefinitionId;
            VocabularyID = logExp.VocabularyLink.VocabularyId;
            // The ID is whatever ToString yields for the expression at construction; the public
            // setter below lets callers replace it afterwards.
            ID = logExp.ToString();
          
            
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

        public string definitionid
        {
            get
            {
                return this.DefinitionID;
            }
        }

        public string vocabularyid
        {
            get
            {
                return this.VocabularyID;
            }
        }

        #endregion



    }
}
