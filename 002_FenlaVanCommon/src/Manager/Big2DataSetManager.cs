/*
 * Converts ADO.NET DataSets and DataTables to and from a fixed JSON layout using Json.NET, and
 * wraps that JSON as byte arrays or Base64; it also appends a totals row to a table. Each writing
 * path narrows from a Stream, string or TextWriter overload down to one JsonWriter method per
 * shape. Each reading path narrows from a Stream, string or TextReader overload down to a token
 * parser split into one private method per JSON node; every node method advances the same
 * JsonTextReader and returns at its own closing token. Every cell is written as a string, and type
 * marks in a separate Columns array tell the reader to rebuild DateTime, decimal or byte[]
 * columns. The DataSet and DataTable layouts differ, so JSON written from a DataTable must be read
 * back with the DataTable readers.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;

using FenlaVan.Core;

namespace FenlaVan.Common.Manager
{
    /// <summary>
    /// Norrivan Json Manager, DataSet And Json Convert
    /// </summary>
    public static class Big2DataSetManager
    {
        /// <summary>
        /// Create Json String From DataSet
        /// </summary>
        /// <param name="outStream"></param>
        /// <param name="ds"></param>
        public static void MakeJsonFromDataSet(Stream outStream, DataSet ds)
        {
            // Disposing the StreamWriter also closes outStream, so the caller's stream cannot be
            // used after this returns. The text is encoded as UTF-8 without a byte order mark,
            // which is StreamWriter's default.
            using (StreamWriter sw = new StreamWriter(outStream))
            {
                MakeJsonFromDataSet(sw, ds);
            }
        }

        /// <summary>
        /// Create Json String From DataSet
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static string MakeJsonFromDataSet(DataSet ds)
        {
            StringBuilder sb = new StringBuilder();

            // The writer chain below closes this StringWriter, but closing it does not clear sb,
            // so the accumulated JSON can still be read afterwards.
            using (StringWriter sw = new StringWriter(sb))
            {
                MakeJsonFromDataSet(sw, ds);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Create Json String From DataSet
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="ds"></param>
        public static void MakeJsonFromDataSet(TextWriter sw, DataSet ds)
        {
            // Indented is the base formatting. The JsonWriter overload switches to None for each
            // column list and each row body, so those appear on single lines inside an otherwise
            // indented document. With Json.NET's default settings, disposing the JsonTextWriter
            // also closes sw.
            using (JsonTextWriter writer = new JsonTextWriter(sw) { Formatting = Formatting.Indented })
            {
                MakeJsonFromDataSet(writer, ds);
            }
        }

        /// <summary>
        /// Create Json String From DataSet
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="ds"></param>
        public static void MakeJsonFromDataSet(JsonWriter writer, DataSet ds)
        {
            // A null DataSet writes nothing. The string overload then returns an empty string, and
            // MakeDataSetFromJson on that empty string returns an empty DataSet.
            if (ds != null)
            {
                // Layout:
                // {"Tables":[{"Name":..,"Columns":[{col:mark},..],"Rows":[{col:"text"},..]},..],"TableRelations":[..]}.
                // The parsers below match these exact property names.
                writer.WriteStartObject();
                writer.WritePropertyName("Tables");
                writer.WriteStartArray();
                foreach (DataTable dataTable in ds.Tables)
                {
                    // Start Table
                    writer.WriteStartObject();

                    // Name is left out when the table name is empty. On reading, the table then
                    // keeps whatever name it got when it was added to the DataSet.
                    if (dataTable.TableName != null && dataTable.TableName.Length > 0)
                    {
                        // Table Name
                        writer.WritePropertyName("Name");
                        writer.WriteValue(dataTable.TableName);
                    }

                    // Columns
                    writer.WritePropertyName("Columns");
                    writer.WriteStartArray();
                    // Formatting is switched only after the array opens and restored right after
                    // it closes, so all column objects of a table print on one line.
                    writer.Formatting = Formatting.None;
                    foreach (DataColumn col in dataTable.Columns)
                    {
                        // Start Column
                        writer.WriteStartObject();

                        // Column Name
                        writer.WritePropertyName(col.ColumnName);
                        // An explicit Type extended property takes precedence over the CLR type.
                        // ParseFromJsonColumn stores the mark it read in that property, so a
                        // column read from JSON writes back the same mark, even though a Number
                        // column has become decimal.
                        if (col.ExtendedProperties.ContainsKey("Type"))
                        {
                            string type = col.ExtendedProperties["Type"].ToString();

                            // The mark Str is written as an empty string, the same as an unmarked
                            // column. The reader turns either one into a plain string column.
                            if (type != "Str")
                            {
                                // Type
                                writer.WriteValue(type);
                            }
                            else
                                writer.WriteValue("");
                        }
                        else
                        {
                            // Without an explicit mark, the mark comes from the CLR type. For
                            // example, an Int32 or double column gets Number, while a bool, Guid
                            // or string column falls through to an empty mark.
                            if (col.DataType == typeof(DateTime))
                            {
                                // Type Date
                                writer.WriteValue("DateTime");
                            }
                            else if (col.DataType == typeof(byte[]))
                            {
                                // Type ByteArray
                                writer.WriteValue("ByteArray");
                            }
                            else if (col.DataType == typeof(Int16) || col.DataType == typeof(Int32) || col.DataType == typeof(Int64) ||
                                col.DataType == typeof(UInt16) || col.DataType == typeof(UInt32) || col.DataType == typeof(UInt64) ||
                                col.DataType == typeof(decimal) || col.DataType == typeof(double) || col.DataType == typeof(float))
                            {
                                // Number
                                writer.WriteValue("Number");
                            }
                            else
                            {
                                // Not Mark
                                writer.WriteValue("");
                            }
                        }

                        // End Column
                        writer.WriteEndObject();
                    }
                    writer.WriteEndArray();
                    writer.Formatting = Formatting.Indented;


                    // Rows
                    writer.WritePropertyName("Rows");
                    writer.WriteStartArray();
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Start Row
                        writer.WriteStartObject();

                        // None is set after the row's opening brace and Indented is restored after
                        // its closing brace. Each row object therefore prints on one line inside
                        // the indented Rows array.
                        writer.Formatting = Formatting.None;
                        foreach (DataColumn col in dataTable.Columns)
                        {
                            // A cell is written only when its column has a name, its value is not
                            // null, and its ToString text is not empty. DBNull and empty strings
                            // both disappear. On reading, a missing property leaves the cell at
                            // its default, so an empty string comes back as DBNull.
                            if (col.ColumnName != null && col.ColumnName.Length > 0 && !row.IsNull(col.ColumnName) && row[col.ColumnName].ToString().Length > 0)
                            {
                                // A DateTime is written as 14 digits in yyyyMMddHHmmss form, which
                                // drops fractions of a second. ParseFromJsonRowValue parses only
                                // values of exactly that length.
                                if (dataTable.Columns[col.ColumnName].DataType == typeof(DateTime))
                                {
                                    writer.WritePropertyName(col.ColumnName);
                                    writer.WriteValue(((DateTime)row[col.ColumnName]).ToString("yyyyMMddHHmmss"));
                                }
                                else if (dataTable.Columns[col.ColumnName].DataType == typeof(byte[]))
                                {
                                    writer.WritePropertyName(col.ColumnName);
                                    // A byte array is written as Base64 text; the reader decodes
                                    // it with Convert.FromBase64String.
                                    writer.WriteValue(Convert.ToBase64String((byte[])row[col.ColumnName]));
                                }
                                else
                                {
                                    writer.WritePropertyName(col.ColumnName);
                                    // All other values, numbers included, are written as ToString
                                    // text in the current culture. A decimal 1.5 can therefore
                                    // appear as "1,5" under a culture that uses a comma as the
                                    // decimal separator.
                                    writer.WriteValue(row[col.ColumnName].ToString());
                                }
                            }
                        }

                        // End Row
                        writer.WriteEndObject();
                        writer.Formatting = Formatting.Indented;
                    }
                    writer.WriteEndArray();

                    // End Table
                    writer.WriteEndObject();
                }
                writer.WriteEndArray();

                // TableRelations is written only when relations exist, and always after Tables.
                // The order matters because ParseFromJsonTableRelation looks up each table by name
                // in the DataSet being filled.
                if (ds.Relations.Count > 0)
                {
                    // Table Relations
                    writer.WritePropertyName("TableRelations");
                    writer.WriteStartArray();
                    foreach (DataRelation relation in ds.Relations)
                    {
                        // Only the relation name and the two table names are written, not the key
                        // columns. The reader reconnects the tables through fixed column names.
                        string rName = relation.RelationName;
                        string cTableName = relation.ChildTable.TableName;
                        string pTableName = relation.ParentTable.TableName;
                        writer.WriteStartObject();
                        writer.WritePropertyName("Name");
                        writer.WriteValue(rName);
                        writer.WritePropertyName("TableName");
                        writer.WriteValue(cTableName);
                        writer.WritePropertyName("ParentTableName");
                        writer.WriteValue(pTableName);
                        writer.WriteEndObject();
                    }

                    writer.WriteEndArray();
                }

                writer.WriteEndObject();
            }
        }

        /// <summary>
        /// Create DataSet Form Json String
        /// </summary>
        /// <param name="inStream"></param>
        /// <returns></returns>
        public static DataSet MakeDataSetFromJson(Stream inStream)
        {
            // Disposing the StreamReader closes inStream. The encoding is taken from a byte order
            // mark if one is present, and UTF-8 is assumed otherwise.
            using (StreamReader sr = new StreamReader(inStream))
            {
                return MakeDataSetFromJson(sr);
            }
        }

        /// <summary>
        /// Create DataSet Form Json String
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        public static DataSet MakeDataSetFromJson(string inString)
        {
            using (StringReader reader = new StringReader(inString))
            {
                return MakeDataSetFromJson(reader);
            }
        }

        /// <summary>
        /// Create DataSet Form Json String
        /// </summary>
        /// <param name="txtReader"></param>
        /// <returns></returns>
        public static DataSet MakeDataSetFromJson(TextReader txtReader)
        {
            // ds is created before parsing and returned as filled. Empty input makes the first
            // Read return false, which leaves ds with no tables.
            DataSet ds = new DataSet();

            // With Json.NET's default settings, disposing the JsonTextReader also closes
            // txtReader.
            using (JsonTextReader reader = new JsonTextReader(txtReader))
            {
                MakeDataSetFromJson(reader, ds);
            }

            return ds;
        }

        /// <summary>
        /// Parse FromJson Text
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="ds"></param>
        public static void MakeDataSetFromJson(JsonTextReader reader, DataSet ds)
        {
            // Only a top-level object is accepted; any other first token throws. The method
            // returns at that object's EndObject, so content after it is not read.
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.StartObject)
                {
                    while (reader.Read())
                    {
                        switch (reader.TokenType)
                        {
                            case JsonToken.PropertyName:
                                // Unknown top-level properties are skipped through
                                // GetJsonStringValue. That method accepts only a string or null
                                // value, so an unknown property holding an array, object or number
                                // throws.
                                switch (reader.Value as string)
                                {
                                    case "Tables":
                                        ParseFromJsonTables(reader, ds);
                                        break;

                                    case "TableRelations":
                                        ParseFromJsonTableRelations(reader, ds);
                                        break;

                                    default:
                                        GetJsonStringValue(reader);
                                        break;
                                }

                                break;

                            case JsonToken.EndObject:
                                return;

                            default:
                                throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                        }
                    }
                }
                else
                    throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
            }
        }

        /// <summary>
        /// Parse FromJson Tables Node
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="ds"></param>
        private static void ParseFromJsonTables(JsonTextReader reader, DataSet ds)
        {
            // Consumes the token after the Tables property name, which must open an array. If the
            // input ends at this point, the method returns without an error.
            if (reader.Read())
            {
                if (reader.TokenType == JsonToken.StartArray)
                {
                    while (reader.Read())
                    {
                        if (reader.TokenType == JsonToken.EndArray)
                            break;

                        switch (reader.TokenType)
                        {
                            case JsonToken.StartObject:
                                // The table is added to ds before its content is parsed, so it
                                // already belongs to the DataSet when the Name property is
                                // applied. The DataSet therefore checks that name against its
                                // other tables as it is set.
                                DataTable dataTable = new DataTable();
                                ds.Tables.Add(dataTable);

                                ParseFromJsonTable(reader, dataTable);
                                break;

                            default:
                                throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                        }
                    }
                }
                else
                    throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
            }
        }

        /// <summary>
        /// Parse FromJson Table Node
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="table"></param>
        private static void ParseFromJsonTable(JsonTextReader reader, DataTable table)
        {
            // Entered with the reader on the table's StartObject, and reads property by property
            // up to the matching EndObject. Properties may come in any order, but Rows must follow
            // Columns, because ParseFromJsonRowValue can only fill columns that already exist.
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonToken.PropertyName:
                        // Read Tables Name
                        switch (reader.Value as string)
                        {
                            case "Name":
                                // The reader consumes the value and sets it as TableName; a JSON
                                // null would clear the name.
                                table.TableName = GetJsonStringValue(reader);
                                break;

                            case "Columns":
                                ParseFromJsonColumns(reader, table);
                                break;

                            case "Rows":
                                ParseFromJsonRows(reader, table);
                                break;

                            default:
                                GetJsonStringValue(reader);
                                break;
                        }

                        break;

                    case JsonToken.EndObject:
                        return;

                    default:
                        throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                }
            }
        }

        /// <summary>
        /// Parse FromJson Columns Node
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="table"></param>
        private static void ParseFromJsonColumns(JsonTextReader reader, DataTable table)
        {
            // Same pattern as the Tables array: the next token must open an array, and every
            // element must be an object describing columns.
            if (reader.Read())
            {
                if (reader.TokenType == JsonToken.StartArray)
                {
                    while (reader.Read())
                    {
                        if (reader.TokenType == JsonToken.EndArray)
                            break;

                        switch (reader.TokenType)
                        {
                            case JsonToken.StartObject:
                                ParseFromJsonColumn(reader, table);
                                break;

                            default:
                                throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                        }
                    }
                }
                else
                    throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
            }
        }

        /// <summary>
        /// Parse FromJson Column Node
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="table"></param>
        private static void ParseFromJsonColumn(JsonTextReader reader, DataTable table)
        {
            // Each property inside a column object creates one column, so {"A":"Number","B":""}
            // yields two columns, although the writer emits one property per object. A repeated
            // column name makes Columns.Add throw.
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonToken.PropertyName:
                        string colName = reader.Value as string;
                        DataColumn dc = null;

                        // Read Column Type
                        // Type : ByteArray, DateTime, Number when Import "YYYYMMDDHH24MISS"
                        string colType = GetJsonStringValue(reader);

                        // Number always becomes decimal, whatever integer or floating type the
                        // column had originally. An empty or unknown mark gives a DataColumn of
                        // the default type, string.
                        if (colType == "DateTime")
                            dc = new DataColumn(colName, typeof(DateTime));
                        else if (colType == "Number")
                            dc = new DataColumn(colName, typeof(decimal));
                        else if (colType == "ByteArray")
                            dc = new DataColumn(colName, typeof(byte[]));
                        else
                            dc = new DataColumn(colName);

                        // A JSON null mark leaves no Type property on the column. Any string mark,
                        // including an empty one, is kept so that the writer repeats it exactly.
                        if (colType != null)
                        {
                            dc.ExtendedProperties.Add("Type", colType);
                        }

                        // Add Column To Table
                        table.Columns.Add(dc);

                        break;

                    case JsonToken.EndObject:
                        return;

                    default:
                        throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                }
            }
        }
        
        /// <summary>
        /// Parse FromJson Rows Node
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="table"></param>
        private static void ParseFromJsonRows(JsonTextReader reader, DataTable table)
        {
            if (reader.Read())
            {
                if (reader.TokenType == JsonToken.StartArray)
                {
                    while (reader.Read())
                    {
                        if (reader.TokenType == JsonToken.EndArray)
                            break;

                        switch (reader.TokenType)
                        {
                            case JsonToken.StartObject:
                                // NewRow returns a detached row with every column at its default
                                // value, which is DBNull unless a DefaultValue is set. The row is
                                // added only after all its properties are read, so a parse error
                                // part-way through leaves the table without that partial row.
                                DataRow row = table.NewRow();

                                ParseFromJsonRowValue(reader, row);

                                // Add Row To Table
                                table.Rows.Add(row);
                                break;

                            default:
                                throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                        }
                    }
                }
                else
                    throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
            }
        }

        /// <summary>
        /// Parse FromJson Row Value
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="row"></param>
        private static void ParseFromJsonRowValue(JsonTextReader reader, DataRow row)
        {
            // The table is taken from the row so that each property name can be checked against
            // the columns, and their types, created by ParseFromJsonColumns.
            DataTable table = row.Table;
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonToken.PropertyName:
                        string colName = reader.Value as string;
                        if (table.Columns.Contains(colName))
                        {
                            // A column's stored type decides how its text is decoded. Columns that
                            // are neither DateTime nor byte[] receive the raw string, and the
                            // DataRow converts it to the column type on assignment, so "12.5"
                            // becomes a decimal in a Number column. Text that cannot be converted
                            // throws.
                            if (table.Columns[colName].DataType == typeof(DateTime))
                            {
                                // Read Date Value
                                string dateValue = GetJsonStringValue(reader);
                                // A date string of any other length, including an empty one,
                                // leaves the cell at its default. A 14-character string is parsed
                                // with yyyyMMddHHmmss using the current culture, and a malformed
                                // one throws FormatException.
                                if (dateValue.Length == 14)
                                    row[colName] = DateTime.ParseExact(dateValue, "yyyyMMddHHmmss", null);
                            }
                            else if (table.Columns[colName].DataType == typeof(byte[]))
                            {
                                // Read ByteArray Value
                                row[colName] = Convert.FromBase64String(GetJsonStringValue(reader));
                            }
                            else
                                row[colName] = GetJsonStringValue(reader);  // Read Other Value
                        }
                        break;

                    case JsonToken.EndObject:
                        return;

                    default:
                        throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                }
            }
        }

        /// <summary>
        /// Parse FromJson TableRelations Node
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="ds"></param>
        private static void ParseFromJsonTableRelations(JsonTextReader reader, DataSet ds)
        {
            // Same array pattern as Tables. Each relation object is resolved against tables that
            // already exist in ds.
            if (reader.Read())
            {
                if (reader.TokenType == JsonToken.StartArray)
                {
                    while (reader.Read())
                    {
                        if (reader.TokenType == JsonToken.EndArray)
                            break;

                        switch (reader.TokenType)
                        {
                            case JsonToken.StartObject:
                                ParseFromJsonTableRelation(reader, ds);
                                break;

                            default:
                                throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                        }
                    }
                }
                else
                    throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
            }
        }

        /// <summary>
        /// Parse FromJson TableRelation Node
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="ds"></param>
        private static void ParseFromJsonTableRelation(JsonTextReader reader, DataSet ds)
        {
            // childColName and parentColName receive table names, from TableName and
            // ParentTableName respectively. All three values may arrive in any order and are acted
            // on only at the closing brace.
            string relationName = null;
            string parentColName = null;
            string childColName = null;

            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonToken.PropertyName:
                        // Read Tables Name
                        switch (reader.Value as string)
                        {
                            case "Name":
                                relationName = GetJsonStringValue(reader);
                                break;

                            case "TableName":
                                childColName = GetJsonStringValue(reader);
                                break;

                            case "ParentTableName":
                                parentColName = GetJsonStringValue(reader);
                                break;

                            default:
                                GetJsonStringValue(reader);
                                break;
                        }

                        break;

                    case JsonToken.EndObject:
                        // Both table names must be present, non-empty and already loaded into ds.
                        // Otherwise the method throws before any relation is built.
                        if (childColName == null || childColName.Length < 1)
                            throw new Big2Exception("Sys-Document", "Table Relation Table Name is Empty");
                        else if (!ds.Tables.Contains(childColName))
                            throw new Big2Exception("Sys-Document", "Table Relation Table Name is not Exist");

                        if (parentColName == null || parentColName.Length < 1)
                            throw new Big2Exception("Sys-Document", "Table Relation Parent Table Name is Empty");
                        else if (!ds.Tables.Contains(parentColName))
                            throw new Big2Exception("Sys-Document", "Table Relation Parent Table Name is not Exist");

                        // Make DataRelation
                        DataColumn pCol = ds.Tables[parentColName].Columns["ID"];
                        // The link always runs from a parent column named ID to a child column
                        // named PARENTID, whatever columns the original relation used. If either
                        // table lacks that column, the DataRelation constructor fails.
                        DataColumn cCol = ds.Tables[childColName].Columns["PARENTID"];
                        // This constructor creates constraints. Adding the relation therefore puts
                        // a unique constraint on the parent ID column and a foreign key on the
                        // child PARENTID column, and the rows already loaded must satisfy both.
                        DataRelation relation = new DataRelation(relationName, pCol, cCol);
                        ds.Relations.Add(relation);
                        return;

                    default:
                        throw new Big2Exception("Sys-Document", "Unexpected node type " + reader.TokenType.ToString() + ".");
                }
            }
        }

        /// <summary>
        /// Get String From Json
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static string GetJsonStringValue(JsonTextReader reader)
        {
            // Advances exactly one token and returns it as a string, or null for a JSON null.
            // Numbers, booleans, arrays and objects throw, and so does the end of input. Callers
            // use it both to read values and to skip unknown properties.
            if (reader.Read())
            {
                if (reader.TokenType == JsonToken.String)
                {
                    return reader.Value as string;
                }
                else if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                else
                    throw new Big2Exception("Sys-Document", "Json Read Is Not String");
            }
            else
                throw new Big2Exception("Sys-Document", "Json Read Error");
        }

        /// <summary>
        /// Get Boolean From Json
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static bool GetJsonBoolValue(JsonTextReader reader)
        {
            // Advances one token, which must be a JSON boolean; anything else, or the end of
            // input, throws.
            if (reader.Read())
            {
                if (reader.TokenType == JsonToken.Boolean)
                {
                    return (bool)reader.Value;
                }
                else
                    throw new Big2Exception("Sys-Document", "Json Read Is Not Boolean");
            }
            else
                throw new Big2Exception("Sys-Document", "Json Read Error");
        }

        /// <summary>
        /// Get Decimal From Json
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static decimal GetJsonNumberValue(JsonTextReader reader)
        {
            // Integer and Float tokens are both converted with Convert.ToDecimal. A float outside
            // decimal's range throws OverflowException.
            if (reader.Read())
            {
                if (reader.TokenType == JsonToken.Integer)
                {
                    return Convert.ToDecimal(reader.Value);
                }
                else if (reader.TokenType == JsonToken.Float)
                {
                    return Convert.ToDecimal(reader.Value);
                }
                else
                    throw new Big2Exception("Sys-Document", "Json Read Is Not Number");
            }
            else
                throw new Big2Exception("Sys-Document", "Json Read Error");
        }

        /// <summary>
        /// Create Json From Data Table
        /// </summary>
        /// <param name="outStream"></param>
        /// <param name="table"></param>
        public static void MakeJsonFromDataTable(Stream outStream, DataTable table)
        {
            // As with the DataSet overload, disposing the StreamWriter closes outStream.
            using (StreamWriter sw = new StreamWriter(outStream))
            {
                MakeJsonFromDataTable(sw, table);
            }
        }

        /// <summary>
        /// Create Json String From Data Table
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public static string MakeJsonFromDataTable(DataTable table)
        {
            StringBuilder sb = new StringBuilder();

            // The StringWriter is closed by the writer chain, but sb keeps the JSON text for the
            // return.
            using (StringWriter sw = new StringWriter(sb))
            {
                MakeJsonFromDataTable(sw, table);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Create Json String From Data Table
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="table"></param>
        public static void MakeJsonFromDataTable(TextWriter sw, DataTable table)
        {
            // Uses the same base formatting and the same closing behaviour as the DataSet
            // TextWriter overload.
            using (JsonTextWriter writer = new JsonTextWriter(sw) { Formatting = Formatting.Indented })
            {
                MakeJsonFromDataTable(writer, table);
            }
        }

        /// <summary>
        /// Create Json String From Data Table
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="table"></param>
        public static void MakeJsonFromDataTable(JsonWriter writer, DataTable table)
        {
            // Writes the same object as one entry of the DataSet Tables array, with no Tables
            // wrapper and no relations. A null table writes nothing.
            if (table != null)
            {
                writer.WriteStartObject();
                if (table.TableName != null && table.TableName.Length > 0)
                {
                    writer.WritePropertyName("Name");
                    writer.WriteValue(table.TableName);
                }

                // Columns
                writer.WritePropertyName("Columns");
                writer.WriteStartArray();
                // Switched to None only for the column list, so the column objects print on one
                // line.
                writer.Formatting = Formatting.None;
                foreach (DataColumn col in table.Columns)
                {
                    // Start Column
                    writer.WriteStartObject();

                    // Column Name
                    writer.WritePropertyName(col.ColumnName);
                    // Uses the same mark rules as the DataSet writer, so the two layouts agree on
                    // column types.
                    if (col.ExtendedProperties.ContainsKey("Type"))
                    {
                        string type = col.ExtendedProperties["Type"].ToString();

                        if (type != "Str")
                        {
                            // Type
                            writer.WriteValue(type);
                        }
                        else
                            writer.WriteValue("");

                    }
                    else
                    {
                        if (col.DataType == typeof(DateTime))
                        {
                            // Type Date
                            writer.WriteValue("DateTime");
                        }
                        else if (col.DataType == typeof(byte[]))
                        {
                            // Type ByteArray
                            writer.WriteValue("ByteArray");
                        }
                        else if (col.DataType == typeof(Int16) || col.DataType == typeof(Int32) || col.DataType == typeof(Int64) ||
                            col.DataType == typeof(UInt16) || col.DataType == typeof(UInt32) || col.DataType == typeof(UInt64) ||
                            col.DataType == typeof(decimal) || col.DataType == typeof(double) || col.DataType == typeof(float))
                        {
                            // Number
                            writer.WriteValue("Number");
                        }
                        else
                        {
                            // Not Mark
                            writer.WriteValue("");
                        }
                    }

                    // End Column
                    writer.WriteEndObject();
                }
                writer.WriteEndArray();
                writer.Formatting = Formatting.Indented;

                // Rows
                writer.WritePropertyName("Rows");
                writer.WriteStartArray();
                foreach (DataRow row in table.Rows)
                {
                    // Start Row
                    writer.WriteStartObject();

                    // Each row is written compactly on one line, and Indented is restored after
                    // its closing brace.
                    writer.Formatting = Formatting.None;
                    foreach (DataColumn col in table.Columns)
                    {
                        // Uses the same cell filter as the DataSet writer: null and empty-text
                        // cells are omitted.
                        if (col.ColumnName != null && col.ColumnName.Length > 0 && !(row.IsNull(col.ColumnName)) && row[col.ColumnName].ToString().Length > 0)
                        {
                            if (table.Columns[col.ColumnName].DataType == typeof(DateTime))
                            {
                                writer.WritePropertyName(col.ColumnName);
                                writer.WriteValue(((DateTime)row[col.ColumnName]).ToString("yyyyMMddHHmmss"));
                            }
                            else if (table.Columns[col.ColumnName].DataType == typeof(byte[]))
                            {
                                writer.WritePropertyName(col.ColumnName);
                                writer.WriteValue(Convert.ToBase64String((byte[])row[col.ColumnName]));
                            }
                            else
                            {
                                writer.WritePropertyName(col.ColumnName);
                                writer.WriteValue(row[col.ColumnName].ToString());
                            }
                        }
                    }

                    // End Row
                    writer.WriteEndObject();
                    writer.Formatting = Formatting.Indented;
                }

                writer.WriteEndObject();
            }
        }

        /// <summary>
        /// Create Data Table Form Json String
        /// </summary>
        /// <param name="inStream"></param>
        /// <returns></returns>
        public static DataTable MakeDataTableFromJson(Stream inStream)
        {
            // Disposing the StreamReader closes inStream.
            using (StreamReader sr = new StreamReader(inStream))
            {
                return MakeDataTableFromJson(sr);
            }
        }

        /// <summary>
        /// Create Data Table Form Json String
        /// </summary>
        /// <param name="inString"></param>
        /// <returns></returns>
        public static DataTable MakeDataTableFromJson(string inString)
        {
            using (StringReader reader = new StringReader(inString))
            {
                return MakeDataTableFromJson(reader);
            }
        }

        /// <summary>
        /// Create Data Table Form Json String
        /// </summary>
        /// <param name="txtReader"></param>
        /// <returns></returns>
        public static DataTable MakeDataTableFromJson(TextReader txtReader)
        {
            // Named ds, but holds a standalone DataTable that belongs to no DataSet. Empty input
            // returns it with no columns or rows.
            DataTable ds = new DataTable();

            // With Json.NET's default settings, disposing the reader closes txtReader.
            using (JsonTextReader reader = new JsonTextReader(txtReader))
            {
                MakeDataTableFromJson(reader, ds);
            }

            return ds;
        }

        /// <summary>
        /// Parse FromJson Text
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="table"></param>
        public static void MakeDataTableFromJson(JsonTextReader reader, DataTable table)
        {
            // Consumes the first token without checking it, then lets ParseFromJsonTable read up
            // to the table's EndObject. The input must therefore begin directly with the table
            // object.
            reader.Read();
            ParseFromJsonTable(reader, table);
        }

        /// <summary>
        /// Make DataSet BASE64 String 
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static string MakeDataSetToBase64String(DataSet ds)
        {
            // The Base64 text encodes the UTF-8 JSON bytes, so decoding it gives back the JSON
            // document.
            return Convert.ToBase64String(MakeDataSetToBinary(ds));
        }

        /// <summary>
        /// Make DataSet Binary 
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static byte[] MakeDataSetToBinary(DataSet ds)
        {
            // The writer chain closes ms, but MemoryStream.ToArray still returns the written bytes
            // after the stream is closed.
            using (MemoryStream ms = new MemoryStream())
            {
                MakeJsonFromDataSet(ms, ds);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Make DataSet BASE64 String 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string MakeDataSetToBase64String(DataTable dt)
        {
            // Despite the DataSet name, this method and the next produce single-table JSON. Only
            // MakeDataTableFromBinary or MakeDataTableFromBase64String read it back; the DataSet
            // readers throw because its Columns property is not a string.
            return Convert.ToBase64String(MakeDataTableToBinary(dt));
        }

        /// <summary>
        /// Make DataSet Binary 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static byte[] MakeDataSetToBinary(DataTable dt)
        {
            return MakeDataTableToBinary(dt);
        }

        /// <summary>
        /// Make DataTable BASE64 String 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string MakeDataTableToBase64String(DataTable dt)
        {
            return Convert.ToBase64String(MakeDataTableToBinary(dt));
        }

        /// <summary>
        /// Make DataTable Binary 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static byte[] MakeDataTableToBinary(DataTable dt)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // A table with no DataSet is placed in a new one and stays there after the call,
                // so it cannot then join another DataSet without first being removed. An unnamed
                // table is given the DataSet's default name, such as Table1, and that name is then
                // written as Name.
                if (dt.DataSet == null)
                {
                    DataSet ds = new DataSet();
                    ds.Tables.Add(dt);
                }

                MakeJsonFromDataTable(ms, dt);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Make DataSet From Binary 
        /// </summary>
        /// <param name="buff"></param>
        /// <returns></returns>
        public static DataSet MakeDataSetFromBinary(byte[] buff)
        {
            DataSet ds = null;

            // The bytes are read as JSON text in the DataSet layout.
            using (MemoryStream ms = new MemoryStream(buff))
            {
                ds = MakeDataSetFromJson(ms);
            }

            return ds;
        }

        /// <summary>
        /// Make DataSet From Base64String 
        /// </summary>
        /// <param name="base64String"></param>
        /// <returns></returns>
        public static DataSet MakeDataSetFromBase64String(string base64String)
        {
            DataSet ds = null;

            // Convert.FromBase64String throws FormatException on invalid Base64 before any JSON is
            // read.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64String)))
            {
                ds = MakeDataSetFromJson(ms);
            }

            return ds;
        }

        /// <summary>
        /// Make DataTable From Binary
        /// </summary>
        /// <param name="buff"></param>
        /// <returns></returns>
        public static DataTable MakeDataTableFromBinary(byte[] buff)
        {
            DataTable dt = null;

            // The bytes must hold the single-table layout produced by MakeDataTableToBinary.
            using (MemoryStream ms = new MemoryStream(buff))
            {
                dt = MakeDataTableFromJson(ms);
            }

            return dt;
        }

        /// <summary>
        /// Make DataTabel From Base64String 
        /// </summary>
        /// <param name="base64String"></param>
        /// <returns></returns>
        public static DataTable MakeDataTableFromBase64String(string base64String)
        {
            DataTable dt = null;

            // Invalid Base64 throws here, before any JSON is read.
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64String)))
            {
                dt = MakeDataTableFromJson(ms);
            }

            return dt;
        }

        /// <summary>
        /// Make Sub Total Row Added
        /// </summary>
        /// <param name="table">Insert DataTable</param>
        /// <param name="titleColName">Title Column Name</param>
        /// <param name="sumColNames">Summary Column Name List</param>
        /// <returns></returns>
        public static DataRow MakeSubTotalRec(DataTable table, string titleColName, string[] sumColNames)
        {
            // Uses *** SUM *** as the title text placed in titleColName.
            return MakeSubTotalRec(table, titleColName, sumColNames, "*** SUM ***");
        }

        /// <summary>
        /// Make Sub Total Row Added
        /// </summary>
        /// <param name="table">Insert Table</param>
        /// <param name="titleColName">Title Column Name</param>
        /// <param name="sumColNames">Summary Column Name List</param>
        /// <param name="titleName">Total Column Name</param>
        /// <returns></returns>
        public static DataRow MakeSubTotalRec(DataTable table, string titleColName, string[] sumColNames, string titleName)
        {
            // Each sum column starts at 0, so a table with no rows, or with only null cells, still
            // gets 0 totals rather than null.
            Dictionary<string, decimal?> subTtlDic = new Dictionary<string, decimal?>();

            // Check Table
            if (!table.Columns.Contains(titleColName))
                throw new Big2Exception("Sys-MakeSubTotalRec", "Title Column Name is not exist in Table");

            // All names are validated before any summing, so a missing column, or a name repeated
            // in sumColNames, throws without changing the table.
            foreach (string sumColName in sumColNames)
            {
                if (subTtlDic.ContainsKey(sumColName))
                    throw new Big2Exception("Sys-MakeSubTotalRec", "Sum Column Name is Duplicate");

                if (!table.Columns.Contains(sumColName))
                    throw new Big2Exception("Sys-MakeSubTotalRec", "Sum Column Name is not exist in Table");

                subTtlDic.Add(sumColName, new decimal?(0));
            }

            // Sums every row present at the time of the call, including any total row added
            // earlier by this method. For example, cells of 10, 2.5 and null give a total of 12.5.
            foreach (DataRow row in table.Rows)
            {
                foreach (string sumColName in sumColNames)
                {
                    // Null cells are skipped. Convert.ToDecimal accepts numbers and numeric
                    // strings, and any other value throws.
                    if (!row.IsNull(sumColName))
                    {
                        decimal? curData = subTtlDic[sumColName];
                        if (!curData.HasValue)
                            subTtlDic[sumColName] = Convert.ToDecimal(row[sumColName]);
                        else
                            subTtlDic[sumColName] = curData + Convert.ToDecimal(row[sumColName]);
                    }
                }
            }

            // The new row takes the title text in titleColName, so that column must accept a
            // string. Columns that are not being summed keep their default values.
            DataRow totRow = table.NewRow();
            totRow[titleColName] = titleName;

            foreach (KeyValuePair<string, decimal?> kvp in subTtlDic)
            {
                decimal? curData = subTtlDic[kvp.Key];
                // Each decimal total is assigned to its column, and the DataRow converts it to the
                // column's type.
                if (curData.HasValue)
                    totRow[kvp.Key] = subTtlDic[kvp.Key];
            }

            // The total row is appended after all existing rows and returned to the caller.
            table.Rows.Add(totRow);

            return totRow;
        }
    }
}
