/*
 * Wraps one builder's settings and loads its tag grid configuration on demand.
 * InitializeTagGridInfo validates the builder's XML file against the shared schema while
 * deserializing it into a TagGridInfo, then initializes the result. The schema is looked up in the
 * assembly folder (GridInfo.BinPath), while the configuration file comes from this builder's own
 * BinPath with its PDSG prefix. InitializeTagGridInfo must succeed before GetPropertyParamMappings
 * is called, because that method reads the loaded object directly.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Telvovel.XBF.Data;

namespace Telvovel.XBF.Settings
{
    internal class GridBuilderInfo : BuilderInfo
    {
        /// <summary>
        /// Stays null until a deserialization returns an object.
        /// </summary>
        private TagGridInfo _tagGridInfo;

        public GridBuilderInfo(BuilderInfo builderInfo)
            : base(builderInfo)
        {
        }

        public bool IsTagGridInfoInitialized
        {
            get
            {
                // True only when a configuration has been loaded and that object reports itself
                // initialized.
                return (_tagGridInfo != null && _tagGridInfo.IsInitialized);
            }
        }
        public TagGridInfo TagGridInfo
        {
            get
            {
                return _tagGridInfo;
            }
        }

        public void InitializeTagGridInfo()
        {
            // Once a load has succeeded, repeated calls do nothing, so the files are read only
            // once.
            if (IsTagGridInfoInitialized)
                return;
            string schemaFile = Path.Combine(GridInfo.BinPath, GridInfo.ConfigurationSchemaFile);
            if (!File.Exists(schemaFile))
                throw new FileNotFoundException("Tag Grid configuration schema file '" + schemaFile + "' can not be found.", schemaFile);

            // PDSG is joined to the file name with no separator, giving PDSG followed by
            // "TagGrid.xml" inside the builder's folder.
            string configurationFile = Path.Combine(BinPath, PDSG + GridInfo.ConfigurationFile);
            if (!File.Exists(configurationFile))
                throw new FileNotFoundException(Name + " Tag Grid configuration file '" + configurationFile + "' can not be found.", configurationFile);

            XmlReaderSettings settings = new XmlReaderSettings();
            // Validation runs while the serializer reads, so a schema violation shows up as an
            // InvalidOperationException that wraps an XmlSchemaValidationException.
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas.Add(null, schemaFile);

            using (XmlReader reader = XmlReader.Create(configurationFile, settings))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TagGridInfo));

                try
                {
                    _tagGridInfo = (TagGridInfo)serializer.Deserialize(reader);               
                }
                catch (InvalidOperationException e)
                {
                    // A schema violation is reported to the user with its line and position and is
                    // then swallowed. _tagGridInfo keeps its previous value (null on a first
                    // load), so IsTagGridInfoInitialized stays false and a later call tries again.
                    if(e.InnerException is XmlSchemaValidationException)
                    {
                        XmlSchemaValidationException sve = e.InnerException as XmlSchemaValidationException;
                        MessageBox.Show(String.Format("The Tag Grid XML file '{0}' is not valid according to Schema File '{1}'. \nLine = {2} \nPosition = {3} \nError = {4}", configurationFile, schemaFile, sve.LineNumber, sve.LinePosition, sve.Message), "Tag Grid XML Schema Violation");
                        
                    }
                    else 
                    {
                        throw e;
                    }
                }                
                // Initialize runs only after a deserialization that produced an object.
                if (_tagGridInfo != null)
                    _tagGridInfo.Initialize();
            }
 
        }

        /// <summary>
        /// The builder's property mappings (property name -> parameter full name) from its layout.
        /// </summary>
        public Dictionary<string, string> GetPropertyParamMappings()
        {
            // Needs a prior successful InitializeTagGridInfo; while _tagGridInfo is null this
            // throws a NullReferenceException.
            return _tagGridInfo.PropertyParamMappings;
        }
    }
}
