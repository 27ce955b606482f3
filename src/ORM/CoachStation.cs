namespace Station.ORM.BasicData
{
    /// <summary>
    /// A coach station, standing at one of the stops.
    /// </summary>
    public class CoachStation
    {
        private string siteID;

        public string SiteID
        {
            get { return siteID; }
            set { siteID = value; }
        }
    }
}
