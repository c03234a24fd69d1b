/*
 * Loads and saves the whole user list as XML in users.xml, a relative path resolved against the
 * current working directory. Each save rewrites the complete file.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Model
{
    public static class Users
    {
        private const string Path = "users.xml";
        public static List<User> GetUsers()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<User>));
            using (XmlReader reader = XmlReader.Create(Path))
            {
                // Exceptions are not caught, so a missing or malformed file throws to the caller.
                return (List<User>)serializer.Deserialize(reader);
            }
        }
        public static void SetUsers(List<User> users)
        {
            XmlSerializer serializer = new XmlSerializer(users.GetType());
            using (XmlWriter writer = XmlWriter.Create(Path))
            {
                serializer.Serialize(writer, users);
            }
        }
    }
}
