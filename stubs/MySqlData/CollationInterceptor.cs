// Fix for MySql.Data 6.9.5 against MariaDB, named in the connection string: on Open the driver
// reads SHOW COLLATION and fails on the rows with a NULL Id, so those rows are left out; it also
// knows no "utf8mb3", MariaDB's name for utf8 in SHOW WARNINGS, so that name is given as "utf8".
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
            returnValue = new MySqlCommand("SELECT COLLATION_NAME AS Collation, REPLACE(CHARACTER_SET_NAME, 'utf8mb3', 'utf8') AS Charset, ID AS Id"
                + " FROM information_schema.COLLATIONS WHERE ID IS NOT NULL", ActiveConnection).ExecuteReader(behavior);
            return true;
        }
    }
}
