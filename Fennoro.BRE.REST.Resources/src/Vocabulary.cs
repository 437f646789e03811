/*
 * Wraps a vocabulary's metadata as a resource. The constructor copies description, name,
 * revisions, modifier, modification time and published flag from a VocabularyInfo, and the
 * lowercase properties return those copies read-only. Unlike Action, Condition, Policy and Rule it
 * offers no parameterless constructor and loads nothing lazily.
 */
using System;
using System.Security.Cryptography;
using System.Data.Services;
using Microsoft.RuleEngine;
using Fennoro.BRE.REST.Resources.Util;

namespace Fennoro.BRE.REST.Resources
{
    public class Vocabulary 
    {

        private string Description;

        private string Name;

        private int MajorRevision;

        private int MinorRevision;

        private String ModifiedBy;

        private DateTime ModifiedTime;

        private Boolean Published;

        private VocabularyInfo vInfo;

        private String _id;

     
        #region Constructors

        /// <summary>
        /// Values are read once here, so later changes to the VocabularyInfo are not reflected.
        /// </summary>
        public Vocabulary(VocabularyInfo vocInfo)
        {
            this.Description = vocInfo.Description;
            this.Name = vocInfo.Name;
            this.MajorRevision = vocInfo.MajorRevision;
            this.MinorRevision = vocInfo.MinorRevision;
            this.ModifiedBy = vocInfo.ModifiedBy;
            this.ModifiedTime = vocInfo.ModifiedTime;
            this.Published = vocInfo.Published;
            // Placed after Name is set because the name property reads that field; the ID begins
            // as the vocabulary name but can be replaced through the setter.
            ID = name;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The only settable property, so it can drift from name once a caller assigns it.
        /// </summary>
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

     

        #endregion
    }
}
