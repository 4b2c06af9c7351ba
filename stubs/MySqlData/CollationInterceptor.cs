// Fix for MySql.Data 6.9.5 against MariaDB, named in the connection string: on Open the driver
// reads SHOW COLLATION and fails on the rows with a NULL Id, so those rows are left out.
using System.Data;
using MySql.Data.MySqlClient;

namespace Stubs
{
    public class CollationInterceptor : BaseCommandInterceptor
    {
        public override bool ExecuteReader(string sql, CommandBehavior behavior, ref MySqlDataReader returnValue)
        {
            if (sql != "SHOW COLLATION")
            {
                return false;
            }
            returnValue = new MySqlCommand("SHOW COLLATION WHERE Id IS NOT NULL", ActiveConnection).ExecuteReader(behavior);
            return true;
        }
    }
}
