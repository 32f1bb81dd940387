namespace CalreTor.DAL
{
    using System;
    using System.Data;

    /// <summary>
    /// Reads typed column values from a reader, mapping DBNull, missing columns, Y/N flags and
    /// integer enums to defaults instead of failing where asked.
    /// </summary>
    public class DBHelper
    {
        #region Methods (2)

        // Public Methods (2) 

        /// <summary>
        /// Gets the value from data reader.
        /// </summary>
        /// <typeparam name="T">Type of the value to be returned</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnName">Name of the column.</param>
        public static object GetValueFromDataReader<T>(IDataReader reader, string columnName)
        {
            // Short form: a missing column throws, DBNull does not, and DBNull yields default(T),
            // so null for reference types and zero for value types.
            return GetValueFromDataReader<T>(reader, columnName, true, false, default(T));
        }

        /// <summary>
        /// Gets the value from data reader.
        /// </summary>
        /// <typeparam name="T">type of valueInCaseOfDBNull</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="throwExpIfColNotDefined">if set to <c>true</c> [throw exp if col not defined].</param>
        /// <param name="throwExpIfDBNull">if set to <c>true</c> [throw exp if DB null].</param>
        /// <param name="valueInCaseOfDBNull">The value in case of DB null.</param>
        public static object GetValueFromDataReader<T>(
            IDataReader reader, string columnName, bool throwExpIfColNotDefined, bool throwExpIfDBNull, T valueInCaseOfDBNull)
        {
            // Use default of type T
            object result = default(T);

            // Get type from type and use it to type cast
            Type typeOfValue = typeof(T);

            // if the type is Boolean, then translate String "Y" and "N" to its equivalent
            if (typeOfValue.ToString() == "System.Boolean")
            {
                // Boolean columns are read as text, so a missing column or DBNull gives the string
                // "N", which ends up false.
                result = false;
                // This string read never throws for a missing column or DBNull because both flags
                // are passed as false.
                string strValue = (string)GetValueFromDataReader<string>(reader, columnName, false, false, "N");

                // An empty string also leaves the result false.
                if (!string.IsNullOrEmpty(strValue))
                {
                    // Only "N" or "False" (a bit column's text) in any case or "0", after trimming,
                    // count as false; any other text, such as "Y", "1" or "yes", counts as true.
                    if (strValue.Trim().ToUpper().Equals("N") || strValue.Trim().ToUpper().Equals("FALSE") || strValue.Trim().Equals("0"))
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }

                return result;
            }

            // If the type is a Enum, then convert integer returned back to enum
            if (typeOfValue.IsEnum)
            {
                // An undefined integer, or DBNull read as zero, leaves default(T), the enum's zero
                // value.
                result = default(T);
                // This read uses the short form, so a missing column throws here rather than
                // falling back to the default.
                int val = (int)GetValueFromDataReader<int>(reader, columnName);
                // The column must be readable as Int32; a value not defined in the enum, such as 7
                // for an enum with 0 to 3, is dropped to the default rather than cast.
                if (Enum.IsDefined(typeOfValue, val))
                {
                    result = Enum.ToObject(typeOfValue, val);
                }

                return result;
            }

            // Type of the column, known once the column is read
            Type columnType = null;

            // Every DataException raised below uses this text as its message prefix.
            string exceptionString = "Exception at WW.COM.Business.SiteSearch.MarshallHelper.GetValueFromDataReader<T>() :: {0}";

            // A null fallback only changes anything for value types, where it becomes zero; for
            // reference types it stays null.
            if (valueInCaseOfDBNull == null)
            {
                valueInCaseOfDBNull = default(T);
            }

            // Doing some input parameter validations
            if (reader != null && !string.IsNullOrEmpty(columnName))
            {
                // GetOrdinal throws IndexOutOfRangeException for an unknown column, which the
                // first catch handles.
                try
                {
                    int columnOrdinal = reader.GetOrdinal(columnName);

                    // column value from the reader will be DBNull, if valueInCaseOfDBNull 
                    // is initialized with a value, then return that value
                    if (!reader.IsDBNull(columnOrdinal))
                    {
                        // Retrieve the type of the column
                        columnType = reader.GetFieldType(columnOrdinal);

                        // check if the type of the column matches request type
                        if (columnType == typeOfValue)
                        {
                            // if matches, then there is not need to perform type conversion
                            switch (typeOfValue.ToString())
                            {
                                // Exact type matches use the typed getters; other types, and
                                // matches not listed here, go through Convert.ChangeType.
                                case "System.Int64":
                                    result = reader.GetInt64(columnOrdinal);
                                    break;
                                case "System.Int32":
                                    result = reader.GetInt32(columnOrdinal);
                                    break;
                                case "System.String":
                                    result = reader.GetString(columnOrdinal);
                                    break;
                                case "System.DateTime":
                                    result = reader.GetDateTime(columnOrdinal);
                                    break;
                                case "System.Single":
                                    result = reader.GetFloat(columnOrdinal);
                                    break;
                                case "System.Double":
                                    result = reader.GetDouble(columnOrdinal);
                                    break;
                                case "System.Decimal":
                                    result = reader.GetDecimal(columnOrdinal);
                                    break;
                                default:
                                    // Get as object, type conversion needed
                                    result = Convert.ChangeType(reader.GetValue(columnOrdinal), typeOfValue);
                                    break;
                            }
                        }
                        else
                        {
                            // Get as object, type conversion needed
                            result = Convert.ChangeType(reader.GetValue(columnOrdinal), typeOfValue);
                        }
                    }
                    else
                    {
                        // DBNull either throws or returns the fallback; it is never passed to
                        // Convert.ChangeType.
                        if (throwExpIfDBNull)
                        {
                            throw new DataException(string.Format(exceptionString,
                                "Column " + columnName + " contains DBNull."));
                        }
                        else
                        {
                            result = valueInCaseOfDBNull;
                        }
                    }
                }
                catch (IndexOutOfRangeException ioEx)
                {
                    // Without throwing, a missing column is treated the same as DBNull and returns
                    // the fallback value.
                    if (throwExpIfColNotDefined)
                    {
                        throw new DataException(string.Format(exceptionString,
                            "Column " + columnName + " not defined in DataReader object"), ioEx);
                    }
                    else
                    {
                        result = valueInCaseOfDBNull;
                    }
                }
                catch (InvalidCastException icEx)
                {
                    // columnType is set before any conversion can throw here, so it is not null in
                    // this message.
                    throw new DataException(string.Format(exceptionString,
                        "Invalid Casting. Cannot convert " + columnType.ToString() + " to " + typeOfValue.ToString() + " for column " + columnName), icEx);
                }
            }
            else
            {
                // A null reader or an empty column name always throws, whatever the flags say.
                throw new DataException(string.Format(exceptionString,
                    "DataReader object is null or ColumnName is null or empty"));
            }

            return result;
        }

        #endregion Methods
    }
}
