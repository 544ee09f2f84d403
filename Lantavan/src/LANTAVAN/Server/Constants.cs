namespace LANTAVAN.Server
{
    /// <summary>
    /// Fixed game values.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The product id of each restaurant slot for a new player, in slot order: Theme, Floor,
        /// Windows, Lights, Tables, Foreground, Background, Feature, MaitreD.
        /// </summary>
        public static readonly string[] INITIAL_RESTAURANT_CONFIGURATION =
        {
            "hb.r.thm.fr.t1",
            "hb.r.flr.fr.t1",
            "hb.r.wndw.fr.t1",
            "hb.r.lght.fr.t1",
            "hb.r.tbl.empty",
            "hb.r.prp.empty.a",
            "hb.r.prp.empty.b",
            "hb.r.ftr.empty",
            "hb.r.mtrd.empty",
        };
    }
}
