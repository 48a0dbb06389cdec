using System;
using System.Configuration;
using System.Data;
using B2BBizLayer.Classes;
using BLWelbefen.classes;
using DBMaster;
using System.Linq;
using MySqlConnector;
using Xunit;
using ZennoRio.classes;

namespace Program.Tests
{
    /// <summary>The database helper against the MariaDB that scripts/db.sh starts.</summary>
    public class DBManagerTests
    {
        static readonly string Server = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.Replace("Database=welbefen", "Database=dbmanager_test");

        static DBManagerTests()
        {
            using (MySqlConnection c = new MySqlConnection(Server.Replace("Database=dbmanager_test;", "")))
            {
                c.Open();
                new MySqlCommand(@"DROP DATABASE IF EXISTS dbmanager_test; CREATE DATABASE dbmanager_test; USE dbmanager_test;
                    CREATE TABLE people (id INT AUTO_INCREMENT PRIMARY KEY, email VARCHAR(100), password VARCHAR(50));
                    CREATE PROCEDURE p_people(IN ActionName VARCHAR(50), IN email VARCHAR(100), IN password VARCHAR(50), OUT id INT)
                    BEGIN
                      IF ActionName = 'Add' THEN
                        INSERT INTO people (email, password) VALUES (email, password); SET id = LAST_INSERT_ID();
                      ELSEIF ActionName = 'GetAll' THEN
                        SELECT p.id, p.email, p.password FROM people p ORDER BY p.id; SELECT COUNT(*) AS cnt FROM people;
                      END IF;
                    END", c).ExecuteNonQuery();
            }
        }

        static DBManager Open()
        {
            DBManager db = new DBManager(DataProvider.SqlServer) { ConnectionString = Server };
            db.Open();
            return db;
        }

        [Fact]
        public void LeftOutParametersGoAsNullAndTheOutputComesBack()
        {
            DBManager db = Open();
            db.CreateParameters(3);
            db.AddParameters(0, "@ActionName", "Add");
            db.AddParameters(1, "@email", "a@example.org");
            db.AddParameters(2, "@id", 0);
            db.Parameters[2].Direction = ParameterDirection.Output;
            db.ExecuteNonQuery(CommandType.StoredProcedure, "p_people");
            Assert.True((int)db.Parameters[2].Value > 0);
            db.Dispose();

            // Open again after Dispose; an output that the branch never sets reads back as DBNull.
            db.Open();
            db.CreateParameters(2);
            db.AddParameters(0, "@ActionName", "GetAll");
            db.AddParameters(1, "@id", 0);
            db.Parameters[1].Direction = ParameterDirection.Output;
            DataSet ds = db.ExecuteDataSet(CommandType.StoredProcedure, "p_people");
            db.Dispose();
            Assert.Equal(2, ds.Tables.Count);
            Assert.Equal(DBNull.Value, db.Parameters[1].Value);
            Assert.Equal(DBNull.Value, ds.Tables[0].Rows[0]["password"]);
            Assert.Equal(Convert.ToInt64(ds.Tables[0].Rows.Count), Convert.ToInt64(ds.Tables[1].Rows[0]["cnt"]));
        }

        [Fact]
        public void DataLayersOf008And006ReachTheirProcedures()
        {
            DataSet roles = new BLAdminRole().SelectRole();
            Assert.Contains(roles.Tables[0].AsEnumerable(), r => (string)r["RoleName"] == "Administrator");

            PLcontacts contact = new PLcontacts { Name = "Ana", Email = "ana@example.org", PhoneNo = "+34 600", Subject = "Hola", Message = "Una pregunta" };
            Assert.True(new BLContacts().SaveContacts(contact) > 0);
        }
    }
}
