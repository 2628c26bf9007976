namespace AdUnion.Web
{
    /// <summary>The back office's template for one game (table GameModel, keyed by gamebs = MD_Type).</summary>
    public class GameModel
    {
        public string gamebs { get; set; } = "";
        public string gamename { get; set; } = "";
        public string gamejob { get; set; } = "";
        public string dbname { get; set; } = "";
        public string dbport { get; set; } = "";
        public string dbuser { get; set; } = "";
        public string sqltype { get; set; } = "";
        public string tablename { get; set; } = "";
        public string userfield { get; set; } = "";
        public string moneyfield { get; set; } = "";
        /// <summary>1 = the game's currency mapping is on.</summary>
        public int gamestatus { get; set; }
    }
}
