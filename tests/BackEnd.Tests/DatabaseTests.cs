/*
 * Integration tests of the DAL and GigyaHelper against a live database. The user tests build a
 * signed user with a fresh UID so rows from earlier runs don't collide, then check the upsert, the
 * registration lookup, reader mapping by column name and error wrapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CalreTor.Business.Gigya;
using CalreTor.DAL;
using Xunit;

// One test at a time, so that no other test holds StoredProcDets.xml open while one checks it is closed.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    // Runs against the MariaDB database that db.sh sets up.
    public class DatabaseTests
    {
        static GigyaUser User(string uid)
        {
            // Goes through the same signed query-string path as a login, so the user passes the
            // signature check. A wrongly signed query would give null here.
            return GigyaHelper.GetGigyaUserFromQS(Signing.SignedQuery(uid));
        }

        static string NewUid()
        {
            // The "N" format gives 32 hex digits without hyphens.
            return "uid-" + Guid.NewGuid().ToString("N");
        }

        // Gender and birth date of every stored row with this UID.
        internal static List<string> StoredRows(string uid)
        {
            var rows = new List<string>();
            // Reads every row and filters by UID in code, so no UID is written into the SQL text.
            using (IDataReader reader = DBManager.ExecuteDataReader("SELECT GigyaUID, Gender, DateOfBirth FROM GigyaUser"))
            {
                while (reader.Read())
                {
                    if ((string)DBHelper.GetValueFromDataReader<string>(reader, "GigyaUID") == uid)
                        rows.Add(DBHelper.GetValueFromDataReader<string>(reader, "Gender") + " " +
                            ((DateTime)DBHelper.GetValueFromDataReader<DateTime>(reader, "DateOfBirth")).ToString("yyyy-MM-dd"));
                }
            }
            return rows;
        }

        [Fact]
        public void SignedUserIsStoredLinkedAndFound()
        {
            string uid = NewUid();
            GigyaUser user = User(uid);
            // The upsert reports 1 for the new row. Before registration the lookup gives an empty
            // string, and afterwards it gives the registered e-mail.
            Assert.Equal(1, GigyaHelper.InsertOrUpdateGigyaUser(user));
            Assert.Equal(string.Empty, GigyaHelper.IsGigyaUserRegistered(uid));
            Assert.True(GigyaHelper.RegisterGigyaUser(uid, user.email));
            Assert.Equal(user.email, GigyaHelper.IsGigyaUserRegistered(uid));
            // The DAL has closed the procedure list it read.
            File.Open(AppDomain.CurrentDomain.BaseDirectory + "/StoredProcDets.xml", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void UpsertNormalisesGenderAndBirthDateAndUpdatesByUid()
        {
            string uid = NewUid();
            GigyaUser user = User(uid);
            GigyaHelper.InsertOrUpdateGigyaUser(user);
            // Gender "f" and birth date 1985-01-01 come from the profile in the signed query.
            Assert.Equal(new[] { "f 1985-01-01" }, StoredRows(uid));

            // Upserting the same UID again updates the row instead of adding one, so exactly one
            // row remains. It now holds "n" and the 1901-01-01 fallback date.
            user.gender = "x";
            user.birthYear = null;
            GigyaHelper.InsertOrUpdateGigyaUser(user);
            Assert.Equal(new[] { "n 1901-01-01" }, StoredRows(uid));
        }

        [Fact]
        public void SqlTextReaderFindsColumnsByName()
        {
            using (IDataReader reader = DBManager.ExecuteDataReader("SELECT 7 AS Seven, 'Y' AS Flag"))
            {
                Assert.True(reader.Read());
                Assert.Equal(7, DBHelper.GetValueFromDataReader<int>(reader, "Seven"));
                Assert.Equal(true, DBHelper.GetValueFromDataReader<bool>(reader, "Flag"));
                // For a missing column, bool with the default arguments gives false, but the same
                // call for string throws DataException. Passing false for both flags returns the
                // given default instead.
                Assert.Equal(false, DBHelper.GetValueFromDataReader<bool>(reader, "Missing"));
                Assert.Equal("none", DBHelper.GetValueFromDataReader<string>(reader, "Missing", false, false, "none"));
                Assert.Throws<DataException>(() => DBHelper.GetValueFromDataReader<string>(reader, "Missing"));
            }
        }

        [Fact]
        public void FailingProcedureCallIsWrapped()
        {
            // An empty Hashtable supplies none of the procedure's parameters, so the call fails.
            // DBManager wraps that failure in a plain Exception naming the procedure and keeps the
            // provider's error as InnerException.
            var ex = Assert.Throws<Exception>(() => DBManager.ExecuteNonQuery("PBDsk_Upsert_GigyaUser", new Hashtable()));
            Assert.Equal("Error while ExecutingNonQuery in DBFacade for PBDsk_Upsert_GigyaUser", ex.Message);
            Assert.NotNull(ex.InnerException);
        }
    }
}
