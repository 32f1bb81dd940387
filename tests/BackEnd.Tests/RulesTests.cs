/*
 * Tests rules that need no database: model binding of RouteTableModel, DBHelper's mapping of
 * reader values, the signature check on query-string users, e-mail validation and login-provider
 * images. The reader tests read one row of an in-memory DataTable instead of a live reader.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Web.Mvc;
using CalreTor.Business.Gigya;
using CalreTor.DAL;
using CalreTor.Utilities;
using CMS.CalreTor.Framework.Web;
using Umbraco.Cms.Packages.SystemInfo.Models;
using Xunit;

namespace BackEnd.Tests
{
    public class RulesTests
    {
        [Fact]
        public void RouteTableModelBindsTestUrlButNeverRoutes()
        {
            var form = new NameValueCollection { { "TestUrl", "/about" }, { "Routes", "anything" } };
            var context = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(RouteTableModel)),
                ValueProvider = new NameValueCollectionValueProvider(form, CultureInfo.InvariantCulture)
            };
            var model = (RouteTableModel)new DefaultModelBinder().BindModel(new ControllerContext(), context);
            Assert.Equal("/about", model.TestUrl);
            // Routes is posted in the form but still binds to null, while TestUrl is filled.
            Assert.Null(model.Routes);
        }

        /// <summary>
        /// Green = 2 matches the Defined column's value. The Undefined column's 7 has no member and
        /// maps to None.
        /// </summary>
        enum Colour { None = 0, Red = 1, Green = 2 }

        static IDataReader Row()
        {
            var table = new DataTable();
            table.Columns.Add("Yes", typeof(string));
            table.Columns.Add("No", typeof(string));
            table.Columns.Add("Zero", typeof(string));
            table.Columns.Add("Defined", typeof(int));
            table.Columns.Add("Undefined", typeof(int));
            table.Columns.Add("Empty", typeof(string));
            table.Columns.Add("Number", typeof(long));
            table.Columns.Add("Bit", typeof(bool));
            // In this row, "Y" reads as true, while " n " (with spaces), "0" and the bit false
            // read as false. Column "Empty" holds DBNull.
            table.Rows.Add("Y", " n ", "0", 2, 7, DBNull.Value, 42L, false);
            IDataReader reader = table.CreateDataReader();
            reader.Read();
            return reader;
        }

        [Fact]
        public void DataReaderValuesMapFlagsEnumsAndNulls()
        {
            IDataReader reader = Row();
            Assert.Equal(true, DBHelper.GetValueFromDataReader<bool>(reader, "Yes"));
            Assert.Equal(false, DBHelper.GetValueFromDataReader<bool>(reader, "No"));
            Assert.Equal(false, DBHelper.GetValueFromDataReader<bool>(reader, "Zero"));
            Assert.Equal(false, DBHelper.GetValueFromDataReader<bool>(reader, "Bit"));
            Assert.Equal(Colour.Green, DBHelper.GetValueFromDataReader<Colour>(reader, "Defined"));
            Assert.Equal(Colour.None, DBHelper.GetValueFromDataReader<Colour>(reader, "Undefined"));
            // The long 42 comes back as an int, so the value is converted rather than just
            // unboxed, which would throw.
            Assert.Equal(42, DBHelper.GetValueFromDataReader<int>(reader, "Number"));
            // For DBNull the default call gives null. Flags true, false give the supplied default
            // "none", and true, true throw DataException. A null reader throws DataException too.
            Assert.Null(DBHelper.GetValueFromDataReader<string>(reader, "Empty"));
            Assert.Equal("none", DBHelper.GetValueFromDataReader<string>(reader, "Empty", true, false, "none"));
            Assert.Throws<DataException>(() => DBHelper.GetValueFromDataReader<string>(reader, "Empty", true, true, "none"));
            Assert.Throws<DataException>(() => DBHelper.GetValueFromDataReader<string>(null, "Yes"));
        }

        [Fact]
        public void QueryStringUserNeedsAValidSignature()
        {
            // UID and lastName come from the signed query, and a key the query lacks, such as
            // city, stays null.
            GigyaUser user = GigyaHelper.GetGigyaUserFromQS(Signing.SignedQuery("uid-1"));
            Assert.Equal("uid-1", user.UID);
            Assert.Equal("Lovelace", user.lastName);
            Assert.Null(user.city);
            // A query signed with another secret fails the signature check and yields no user. An
            // empty query yields no user either.
            Assert.Null(GigyaHelper.GetGigyaUserFromQS(Signing.SignedQuery("uid-1", "another secret")));
            Assert.Null(GigyaHelper.GetGigyaUserFromQS(new NameValueCollection()));
        }

        [Fact]
        public void EMailIdsAreChecked()
        {
            // A multi-part domain passes, while a missing @ or a missing dotted ending fails. Null
            // gives false rather than an exception.
            Assert.True(StringUtils.IsValidEMailID("ada.lovelace@example.co.uk"));
            Assert.False(StringUtils.IsValidEMailID("ada.lovelace"));
            Assert.False(StringUtils.IsValidEMailID("ada@example"));
            Assert.False(StringUtils.IsValidEMailID(null));
        }

        [Fact]
        public void LoginProviderImageIsEmptyForUnknownProviders()
        {
            // The provider name is matched regardless of case. Unknown or empty names give an
            // empty string, not null.
            Assert.Equal("/media/CalreTor/social/facebook_35.png", CommonHelper.GetLoginProviderImage("FaceBook"));
            Assert.Equal(string.Empty, CommonHelper.GetLoginProviderImage("myspace"));
            Assert.Equal(string.Empty, CommonHelper.GetLoginProviderImage(""));
        }
    }
}
