// Part of the stand-in for the object-relational framework: the conceptual model, read from a .csdl file.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace System.Data.Metadata.Edm
{
    public class MetadataWorkspace
    {
        internal readonly string Container;
        internal readonly Dictionary<string, EdmType> Types = new Dictionary<string, EdmType>();

        internal MetadataWorkspace(string path)
        {
            XElement schema = XDocument.Load(path).Root;
            foreach (XElement element in schema.Elements("EntityType"))
                Types.Add(element.Attribute("Name").Value, new EdmType(element));

            var ends = new Dictionary<string, XElement>();
            foreach (XElement association in schema.Elements("Association"))
                foreach (XElement end in association.Elements("End"))
                    ends.Add(schema.Attribute("Namespace").Value + "." + association.Attribute("Name").Value + "/" + end.Attribute("Role").Value, end);

            foreach (EdmType type in Types.Values)
            {
                if (type.BaseTypeName != null)
                    type.BaseType = Type(type.BaseTypeName);
                foreach (EdmMember navigation in type.Members.Where(m => m.Relationship != null))
                {
                    XElement end = ends[navigation.Relationship + "/" + navigation.ToRole];
                    navigation.Target = Type(end.Attribute("Type").Value);
                    navigation.Many = end.Attribute("Multiplicity").Value == "*";
                }
            }

            XElement container = schema.Element("EntityContainer");
            Container = container.Attribute("Name").Value;
            foreach (XElement set in container.Elements("EntitySet"))
                Type(set.Attribute("EntityType").Value).Set = set.Attribute("Name").Value;
        }

        internal EdmType Type(string name)
        {
            // Looks a type up by the part after the last dot, so namespace and container prefixes
            // are ignored, while the framework's MetadataWorkspace looks items up by their full,
            // namespace-qualified name.
            return Types[name.Substring(name.LastIndexOf('.') + 1)];
        }
    }

    public class EdmType
    {
        internal readonly string BaseTypeName;
        internal readonly List<EdmMember> Members;
        internal EdmType BaseType;
        internal string Set;
        readonly string key;

        internal EdmType(XElement element)
        {
            Name = element.Attribute("Name").Value;
            BaseTypeName = (string)element.Attribute("BaseType");
            XElement keyElement = element.Element("Key");
            if (keyElement != null)
                key = keyElement.Element("PropertyRef").Attribute("Name").Value;
            Members = element.Elements().Where(e => e.Name != "Key").Select(e => new EdmMember(e)).ToList();
        }

        public string Name { get; private set; }

        internal string SetName
        {
            get { return Set ?? BaseType.SetName; }
        }

        internal string KeyName
        {
            get { return key ?? BaseType.KeyName; }
        }

        internal IEnumerable<EdmMember> AllMembers
        {
            get { return BaseType == null ? Members : BaseType.AllMembers.Concat(Members); }
        }

        internal IEnumerable<EdmMember> Properties
        {
            get { return AllMembers.Where(m => m.Relationship == null); }
        }

        internal EdmMember Member(string name)
        {
            return AllMembers.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal bool IsA(EdmType type)
        {
            return this == type || (BaseType != null && BaseType.IsA(type));
        }
    }

    /// <summary>
    /// A property of an entity type, or one of its navigation properties (Relationship set).
    /// </summary>
    internal class EdmMember
    {
        internal readonly string Name, Relationship, FromRole, ToRole;
        internal readonly Type ClrType;
        internal readonly bool Fixed, Identity;
        internal EdmType Target;
        internal bool Many;

        internal EdmMember(XElement element)
        {
            Name = element.Attribute("Name").Value;
            Relationship = (string)element.Attribute("Relationship");
            FromRole = (string)element.Attribute("FromRole");
            ToRole = (string)element.Attribute("ToRole");
            if (Relationship == null)
                ClrType = System.Type.GetType("System." + element.Attribute("Type").Value, true);
            Fixed = (string)element.Attribute("ConcurrencyMode") == "Fixed";
            Identity = (string)element.Attribute("StoreGeneratedPattern") == "Identity";
        }
    }

    public class TypeUsage
    {
        internal TypeUsage(EdmType edmType)
        {
            EdmType = edmType;
        }

        public EdmType EdmType { get; private set; }
    }
}
