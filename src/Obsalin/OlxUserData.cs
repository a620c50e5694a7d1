/*
 * Plain property bags that Newtonsoft.Json fills by matching JSON keys to these property names;
 * one OlxUserData holds a seller, with an OlxUserImages array and one OlxShowroomAddress nested
 * inside.
 */
namespace Obsalin
{
    public class OlxUserData
    {
        public OlxUserData()
        {
        }
        public string about { get; set; }
        public bool anonymous { get; set; }
        public bool has_phone { get; set; }
        public int id { get; set; }
        /// <summary>
        /// Stays null when the JSON has no images key.
        /// </summary>
        public OlxUserImages[] images { get; set; }
        public bool is_banned { get; set; }
        public bool is_business { get; set; }
        public bool is_phone_visible { get; set; }
        public string lang { get; set; }
        /// <summary>
        /// Typed object, so any JSON shape lands here as a Newtonsoft token that callers must
        /// inspect themselves.
        /// </summary>
        public object locations { get; set; }
        public string name { get; set; }
        public bool name_provided { get; set; }
        public string phone { get; set; }
        public OlxShowroomAddress showroom_address { get; set; }
        public string verification_status { get; set; }
    }

    public class OlxUserImages
    {
        public OlxUserImages()
        {
        }
        public string external_id { get; set; }
        public int height { get; set; }
        /// <summary>
        /// Image ids are long, while the user id is int.
        /// </summary>
        public long id { get; set; }
        public string url { get; set; }
    }

    public  class OlxShowroomAddress
    {
        public OlxShowroomAddress()
        {
        }
        public string Pincode { get; set; }
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string locality { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        /// <summary>
        /// Coordinates stay strings and must be parsed before numeric use.
        /// </summary>
        public string latitude { get; set; }
        public string longitude { get; set; }
    }
}
