/*
 * Reads the application's database connection string once from configuration for shared use.
 */
using System.Configuration;

namespace WebHelp
{
    public class WebCon
    {
        public WebCon() { }
        /// <summary>
        /// Read at type initialization; a missing entry makes first access throw
        /// TypeInitializationException.
        /// </summary>
        public static readonly string connString = ConfigurationManager.ConnectionStrings["DormerioConnectionString"].ConnectionString;
    
    }
}
