namespace Torvalio.XBOX.Common.Serialization
{
    public interface ISerialization
    {
        /// <summary>
        /// Deserialize a string xml representation to an actual object.
        /// </summary>
        /// <typeparam name="T">The type of object to load.</typeparam>
        /// <param name="xmlString">XML representation of that object.</param>
        /// <returns></returns>
        T Deserialize<T>(string xmlString) where T : class;

        /// <summary>
        /// Serializes the specified item to an XML representation in a string. 
        /// </summary>
        /// <typeparam name="T">The type of the item.</typeparam>
        /// <param name="item">The item to serialize.</param>
        /// <returns>The XML string representation of this object.</returns>
        string Serialize<T>(T item) where T : class;
    }
}
