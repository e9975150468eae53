/*
 * Tells which of two extensible-storage schemas a Revit element carries data for, using one schema
 * lookup and one entity read per check.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace PrivoNia
{
    public class JustElementIsTunnel
    {
        static readonly Guid TunnelCrossRoomID = new Guid("881A7461-6813-49E8-84B8-D6AE2755B675");
        public static readonly Guid UtilityTunnelID = new Guid("0D027408-F210-42F3-8902-AB4D747793D4");
        public static readonly Guid UtilityCrossRoomID = new Guid("ABC24216-7E3D-43D0-A773-6BB806FF5995");

        /// <summary>
        /// Returns 0 for the tunnel schema, 1 for the cross-room schema and -1 for neither; the
        /// tunnel test runs first, so an element holding both gives 0.
        /// </summary>
        public static int JustTunnelOrCrossRoom(Element elem, ref string errorMsg)
        {
            if (HasTunnelES(elem))
            {
                return 0;
            }
            if (HasCrossRoomES(elem))
            {
                return 1;
            }
            return -1;
        }
        public static bool HasTunnelES(Element elem)
        {
            Schema sche = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(UtilityTunnelID);
            // A schema not registered in the current session gives null, and the element then
            // counts as untagged without being read.
            if (sche == null)
            {
                return false;
            }
            var entity = elem.GetEntity(sche);
            // GetEntity yields an invalid entity when the element has no data for the schema, so
            // IsValid serves as the presence test.
            if (!entity.IsValid())
            {
                return false;
            }
            return true;
        }
        public static bool HasCrossRoomES(Element elem)
        {
            Schema sche = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(TunnelCrossRoomID);
            if (sche == null)
            {
                return false;
            }
            var entity = elem.GetEntity(sche);
            if (!entity.IsValid())
            {
                return false;
            }
            return true;
        }
    }
}
