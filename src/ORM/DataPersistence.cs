/*
 * Loads the stops and coach stations lazily. On first read, each property deserializes its XML
 * array from the Data folder under the program's base directory and keeps it in a static field.
 * Later reads return that same array.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Station.ORM.Attemper;
using Station.ORM.BasicData;

namespace Station.ORM
{
    /// <summary>
    /// The program's basic data, read once from the files in Data\ beside the running program.
    /// </summary>
    public static class DataPersistence
    {
        private static Site[] allSites;
        private static CoachStation[] coachStations;

        public static Site[] AllSites
        {
            get
            {
                if (allSites == null)
                    allSites = (Site[])Load(typeof(Site[]), "Sites.xml");
                return allSites;
            }
        }

        public static CoachStation[] CoachStations
        {
            get
            {
                if (coachStations == null)
                    coachStations = (CoachStation[])Load(typeof(CoachStation[]), "CoachStations.xml");
                return coachStations;
            }
        }

        private static object Load(Type type, string fileName)
        {
            string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), fileName);
            // A missing file or bad XML throws out of the property getter, and nothing is cached,
            // so the next read tries the file again.
            using (FileStream stream = File.OpenRead(path))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }
    }
}
