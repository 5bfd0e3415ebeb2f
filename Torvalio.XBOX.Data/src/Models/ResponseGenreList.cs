/*
 * Genre list response whose result is a sequence of key-value items from the serialization arrays
 * namespace, each read as a GenreEntity.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Torvalio.XBOX.Data.Models
{
   [XmlRoot(
      ElementName = "response",
      Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models")
   ]
   public class ResponseGenreList
   {
      /// <summary>
      /// Items must be named KeyValueOfstringstring in the arrays namespace; items under other
      /// names or namespaces are ignored.
      /// </summary>
      [XmlArray("result", Namespace = "http://schemas.datacontract.org/2004/07/Torvalio.Api.Models"),
      XmlArrayItem("KeyValueOfstringstring", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")
      ]
      public List<GenreEntity> Result { get; set; }

      /// <summary>
      /// When serializing, declares prefix "a" for the arrays namespace so items are written as
      /// "a:KeyValueOfstringstring".
      /// </summary>
      [XmlNamespaceDeclarations]
      public XmlSerializerNamespaces Xmlns = new XmlSerializerNamespaces(new[] { new XmlQualifiedName("a", "http://schemas.microsoft.com/2003/10/Serialization/Arrays") });
   }
}
