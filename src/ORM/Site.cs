using Station.ORM.BasicData;

namespace Station.ORM.Attemper
{
    /// <summary>
    /// A stop that a coach can reach, with the zone it lies in.
    /// </summary>
    public class Site
    {
        private string siteID;
        private string localCode;
        private string siteCode;
        private string siteName;
        private Zone myZone;

        public string SiteID
        {
            get { return siteID; }
            set { siteID = value; }
        }

        /// <summary>
        /// The station's own mnemonic code. Some stops have none.
        /// </summary>
        public string LocalCode
        {
            get { return localCode; }
            set { localCode = value; }
        }

        /// <summary>
        /// The pinyin code.
        /// </summary>
        public string SiteCode
        {
            get { return siteCode; }
            set { siteCode = value; }
        }

        public string SiteName
        {
            get { return siteName; }
            set { siteName = value; }
        }

        public Zone MyZone
        {
            get { return myZone; }
            set { myZone = value; }
        }
    }
}
