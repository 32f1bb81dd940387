namespace CalreTor.DAL
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Linq;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using CalreTor.Utilities;

    /// <summary>
    /// Factory Class that helps creating parameters which are required to perform db operation
    /// </summary>
    internal class ParameterFactory
    {
        #region Fields (1)

        // Constant fields (1) 
        /// <summary>
        /// Name of the SPConfigFile
        /// </summary>
        private const string SP_CONFIG_FILENAME = "StoredProcDets.xml";

        #endregion Fields

        #region Methods (6)

        // Internal Methods (4) 

        /// <summary>
        /// Creates the parameters.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="dbCmd">The db command.</param>
        /// <param name="parameters">The parameters.</param>
        internal static void CreateParameters(Database db, System.Data.Common.DbCommand dbCmd, Hashtable parameters)
        {
            // Retrieving the Stored Procedure name from the DbCommand object
            string spName = dbCmd.CommandText;

            // Get the Stored Procedures name XML file
            XDocument xDoc = GetSPFile();

            // The file is read again on every call; procedures with no matching SP element get no
            // parameters added.
            if (xDoc != null && spName.IsNotNullAndNotEmpty())
            {
                // Get the selected Stored Procedure element from the list of all Store Procedures xml file
                var spDetailsSelectedBasedOnName = xDoc.Descendants("SP").Where(spElem => spElem.Attribute("name").Value == spName);
                
                // Get all parameter elements
                var parObjects = spDetailsSelectedBasedOnName.Descendants("parameters").Descendants("parameter");

                // Iterate through all parameters and add them to the Database module instance
                string parameterName, type, strDirection;
                ParameterDirection direction;
                DbType dbType;
                foreach (XElement parObj in parObjects)
                {
                    // Every parameter element must have a name attribute, and all but
                    // ApplicationName also need type and direction, or this throws
                    // NullReferenceException.
                    parameterName = parObj.Attributes("name").FirstOrDefault().Value;
                    // Need to handle ApplicationName differently as the value is not available in Business objects
                    if (parameterName == "ApplicationName")
                    {
                        // ApplicationName is always added with a null value, whatever the caller
                        // put in the hashtable.
                        AddApplicationNameParameter(ref db, ref dbCmd);
                    }
                    else
                    {
                        type = parObj.Attributes("type").FirstOrDefault().Value;
                        strDirection = parObj.Attributes("direction").FirstOrDefault().Value;

                        direction = GetParameterDirection(strDirection);
                        dbType = GetDbType(type);

                        switch (direction)
                        {
                            case ParameterDirection.Input:
                                // A name missing from the hashtable gives null as the value; keys
                                // are matched exactly as written in the XML.
                                db.AddInParameter(dbCmd, parameterName, dbType, parameters[parameterName]);
                                break;
                            // Output, InputOutput and ReturnValue parameters are added with their
                            // direction, so their values can be read back after execution.
                            case ParameterDirection.Output:
                            case ParameterDirection.InputOutput:
                            default:
                                db.AddParameter(dbCmd, parameterName, dbType, direction, null, DataRowVersion.Default, parameters[parameterName]);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the name of the application parameter.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="dbCmd">The db command.</param>
        internal static void AddApplicationNameParameter(ref Database db, ref DbCommand dbCmd)
        {
            db.AddInParameter(dbCmd, "ApplicationName", DbType.String, null);
        }

        /// <summary>
        /// Gets the parameter direction.
        /// </summary>
        /// <param name="direction">The direction.</param>
        internal static ParameterDirection GetParameterDirection(string direction)
        {
            // A null or unknown direction is treated as input, so a misspelled direction quietly
            // becomes an input parameter.
            ParameterDirection parDir = ParameterDirection.Input;
            direction = direction ?? string.Empty;
            switch (direction.ToLower())
            {
                case "in":
                    parDir = ParameterDirection.Input;
                    break;
                case "out":
                    parDir = ParameterDirection.Output;
                    break;
                case "inout":
                    parDir = ParameterDirection.InputOutput;
                    break;
                case "retvalue":
                    parDir = ParameterDirection.ReturnValue;
                    break;
                default:
                    parDir = ParameterDirection.Input;
                    break;
            }

            return parDir;
        }

        /// <summary>
        /// Gets the type of the db.
        /// </summary>
        /// <param name="strType">Type of the STR.</param>
        internal static DbType GetDbType(string strType)
        {
            // Types other than the four listed map to DbType.Object; a null type string throws
            // here.
            DbType dbType = DbType.Object;
            switch (strType.ToLower())
            {
                case "string":
                    dbType = DbType.String;
                    break;
                case "int32":
                    dbType = DbType.Int32;
                    break;
                case "boolean":
                    dbType = DbType.Boolean;
                    break;
                case "datetime":
                    dbType = DbType.DateTime;
                    break;
                default:
                    break;
            }

            return dbType;
        }

        // Private Methods (2) 

        private static XDocument GetSPFile(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName", "input fileName is null");
            }

            // Loads the named file from resources embedded in this assembly, named with the
            // assembly name as a prefix.
            Assembly currAssembly = Assembly.GetExecutingAssembly();

            string nameSpace = currAssembly.GetName().Name;
            Stream fStream = currAssembly.GetManifestResourceStream(nameSpace + "." + fileName);

            if (fStream == null)
            {
                throw new ArgumentException(string.Format("Could not locate Embedded resource named {0} or is null or empty", fileName), "fileName");
            }

            XmlTextReader reader = new XmlTextReader(fStream);
            // With no resolver, external DTDs and entities in the XML are not fetched.
            reader.XmlResolver = null;
            XDocument spDetails = XDocument.Load(reader);
            return spDetails;
        }

        /// <summary>
        /// Gets the SP file.
        /// </summary>
        private static XDocument GetSPFile()
        {
            // The setting is a path relative to the application's base directory and is joined to
            // it by plain string concatenation.
            string filePath = ConfigurationManager.AppSettings["CalreTor.DAL.StoredProcDetFilePath"];
            if (filePath.IsNullOrEmpty())
            {
                throw new InvalidOperationException("CalreTor.DAL.StoredProcDetFilePath not found in app settings section of your config file");
            }

            filePath = AppDomain.CurrentDomain.BaseDirectory + filePath;
            using (XmlTextReader reader = new XmlTextReader(filePath))
            {
                reader.XmlResolver = null;
                XDocument spDetails = XDocument.Load(reader);
                return spDetails;
            }
        }

        #endregion Methods
    }
}
