/*
 * Holds one mdsql row as settable properties; strings default to "", so an unloaded instance has
 * mdid 0 and blank fields.
 */
namespace AdUnion.Web
{
    /// <summary>A division's game database (table mdsql; mdid = Mirdivision.MD_Id).</summary>
    public class mdsqlmodel
    {
        public int mdid { get; set; }
        public string dbname { get; set; } = "";
        public string dbmoneyname { get; set; } = "";
        public string dbuser { get; set; } = "";
        /// <summary>
        /// Kept as text, not a number.
        /// </summary>
        public string dbport { get; set; } = "";
        public string dbpass { get; set; } = "";
        public string sqltype { get; set; } = "";
        public string sqlquery { get; set; } = "";
        public int gamevip { get; set; }
    }
}
