namespace Station.ORM.BasicData
{
    /// <summary>
    /// The zone a stop lies in.
    /// </summary>
    public class Zone
    {
        private string fullName;

        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }
    }
}
