/*
 * Relationship lookup items by id and name, and a request listing relationship names.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class RelationshipResponse
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class NotifyRelationshipRequest
    {
        public List<string> RelationshipName { get; set; }
    }
}
