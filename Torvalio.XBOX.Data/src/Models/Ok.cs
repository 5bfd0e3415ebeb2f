using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
    /// <summary>
    /// Target type for responses whose body is ignored.
    /// </summary>
    [XmlRoot( )]
    public class Ok
    {
        /*This is a workaround for the fact that some API's return simple or empty responses.
         * Currently this model deserializes any "Ok" or empty API responses*/ 
    }
}
