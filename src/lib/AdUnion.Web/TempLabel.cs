namespace AdUnion.Web
{
    /// <summary>A label (table TempLabel) whose Content fills {$ey&lt;Title&gt;$} on the public pages.</summary>
    public class TempLabel
    {
        public int ID { get; set; }
        public string Title { get; set; } = "";
        public string Content { get; set; } = "";
        public string Info { get; set; } = "";
        public int Sort { get; set; }
    }
}
