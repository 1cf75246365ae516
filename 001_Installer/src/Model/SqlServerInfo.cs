/*
 * Finds SQL Server instances visible on the network and lists the databases on a chosen server, to
 * fill the installer's server and database pickers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq;

namespace Installer.Model
{
    static class SqlServerInfo
    {
        public static List<string> GetServerNames()
        {
            List<string> servers = new List<string>();
            // The enumeration broadcasts on the local network and may return only the instances
            // that answer in time.
            var dataSources = SqlDataSourceEnumerator.Instance.GetDataSources();
            foreach (System.Data.DataRow row in dataSources.Rows)
            {
                string serverName = row.Field<string>("ServerName");
                string instanceName = row.Field<string>("InstanceName");
                // The default instance, with no name or the name MSSQLSERVER, is addressed by
                // server name alone; a named one becomes server\instance, e.g. HOST and SQLEXPRESS
                // give HOST\SQLEXPRESS.
                if (string.IsNullOrEmpty(instanceName) || instanceName.Equals("MSSQLSERVER"))
                {
                    servers.Add(serverName);
                }
                else
                {
                    servers.Add(serverName + "\\" + instanceName); 
                }
            }
            return servers;
        }
        public static List<string> GetDatabaseNames(string serverName,string username,string password)
        {
            var databases = new List<string>();
            // Only SQL Server authentication is used; an empty or wrong login makes Open throw,
            // and the caller handles that.
            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder
                                                                     {
                                                                         DataSource = serverName,
                                                                         UserID = username,
                                                                         Password = password,
                                                                         IntegratedSecurity = false
                                                                     };
            using (var connection = new SqlConnection(connectionStringBuilder.ToString()))
            {
                connection.Open();
                // The Databases schema collection lists the server's databases, and their names
                // are read from its database_name column.
                var dataTable = connection.GetSchema("Databases");
                databases.AddRange(dataTable.Rows.Cast<System.Data.DataRow>().Select(database => database.Field<string>("database_name")));              
            }
            return databases;
        }
    }
}
