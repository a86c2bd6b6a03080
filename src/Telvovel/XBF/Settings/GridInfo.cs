/*
 * On construction, builds a dictionary holding one GridBuilderInfo for each builder that
 * Repository reports as tag-grid enabled, keyed by each wrapper's Key. It also provides the shared
 * configuration file names and the assembly folder that GridBuilderInfo uses to find the schema.
 * The object counts as initialized only when the base agrees and at least one builder was found.
 */
using System.Collections.Generic;
using System.Reflection;

using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Windows.Forms;

using Telvovel.XBF.Data;

namespace Telvovel.XBF.Settings
{
    internal class GridInfo : XBObject
    {
        /// <summary>
        /// Appended to each builder's PDSG prefix to name that builder's configuration file.
        /// </summary>
        internal const string ConfigurationFile = "TagGrid.xml";
        /// <summary>
        /// One schema, read from BinPath and shared by every builder.
        /// </summary>
        internal const string ConfigurationSchemaFile = "TagGrid.xsd";

        // Collections
        //---------------------------
        private Dictionary<string, GridBuilderInfo> _builders = new Dictionary<string, GridBuilderInfo>();
        //---------------------------

        public GridInfo()
        {
            populate();
        }

        public static string BinPath
        {
            get
            {
                // The folder of the assembly that contains this code, not the current working
                // directory.
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        public Dictionary<string, GridBuilderInfo> Builders
        {
            get
            {
                return _builders;
            }
        }

        public override bool IsInitialized
        {
            get
            {
                // An empty builder list makes this false even when the base reports true.
                return base.IsInitialized && _builders != null && _builders.Count > 0;
            }
        }

        private void populate()
        {
            // Get all Grid Enabled Builders
            //-------------------------------------------
            List<BuilderInfo> builders = Repository.Instance.GetTagGridEnabledBuilders();

            // Populate Grid Configuration
            //------------------------------
            GridBuilderInfo gridBuilderInfo;

            foreach (BuilderInfo builder in builders)
            {
                gridBuilderInfo = new GridBuilderInfo(builder);
                if(gridBuilderInfo != null)
                {
                    // Dictionary.Add throws ArgumentException if two builders share a Key, which
                    // aborts the constructor.
                    _builders.Add(gridBuilderInfo.Key, gridBuilderInfo);
                }
            }          
            //------------------------------
        }
    }
}
