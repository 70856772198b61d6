// Replacement of the maker's DiversityWorkbench library for IxreZa: the SQL helpers, run with
// System.Data.SqlClient on the connection that the program set in Settings.ConnectionString.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DiversityWorkbench
{
    public static class FormFunctions
    {
        /// <summary>
        /// Fills dt (created if null) with the result of sql. connectionString "" means
        /// Settings.ConnectionString. Errors are thrown to the caller.
        /// </summary>
        public static void SqlFillTable(string sql, ref DataTable dt, string connectionString)
        {
            if (dt == null)
                dt = new DataTable();
            using (SqlConnection connection = Open(connectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand(sql, connection)))
            {
                adapter.Fill(dt);
            }
        }

        /// <summary>
        /// The first column of the first row as text; "" for no row or NULL. On an error,
        /// showError shows its message and returns ""; otherwise the error is thrown.
        /// </summary>
        public static string SqlExecuteScalar(string sql, bool showError)
        {
            try
            {
                using (SqlConnection connection = Open(""))
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    object value = command.ExecuteScalar();
                    return value == null || value is DBNull ? "" : value.ToString();
                }
            }
            catch (Exception ex) when (showError)
            {
                MessageBox.Show(ex.Message, "SQL error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Runs sql and returns true. On an error, showError shows its message and returns false;
        /// otherwise the error is thrown.
        /// </summary>
        public static bool SqlExecuteNonQuery(string sql, bool showError)
        {
            try
            {
                using (SqlConnection connection = Open(""))
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception ex) when (showError)
            {
                MessageBox.Show(ex.Message, "SQL error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>Opens a connection; connectionString "" means Settings.ConnectionString.</summary>
        internal static SqlConnection Open(string connectionString)
        {
            string cs = string.IsNullOrEmpty(connectionString) ? Settings.ConnectionString : connectionString;
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("No database is connected");
            SqlConnection connection = new SqlConnection(cs);
            connection.Open();
            return connection;
        }
    }
}
