/*
 * Defines the object context that the program queries and saves through; every constructor binds
 * it to the peopleEntities container, from a named connection string, an explicit connection
 * string, or an existing connection and metadata.
 */
namespace peopleModel
{
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    
    public class peopleEntities : ObjectContext
    {
        public peopleEntities()
            : base("name=peopleEntities", "peopleEntities")
        {
        }
    
        public peopleEntities(string connectionString)
            : base(connectionString, "peopleEntities")
        {
        }

        public peopleEntities(System.Data.Common.DbConnection connection, System.Data.Metadata.Edm.MetadataWorkspace workspace)
            : base(connection, workspace)
        {
            // The connection-and-workspace base constructor takes no container name, so it is set
            // here.
            this.DefaultContainerName = "peopleEntities";
        }
    
        public ObjectQuery<person> person
        {
            get { return base.CreateQuery<person>("person"); }
        }
    }
}
