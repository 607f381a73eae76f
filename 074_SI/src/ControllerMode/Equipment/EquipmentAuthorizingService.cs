using Singleton;

namespace SI.ControllerMode.Equipment
{
    /// <summary>
    /// The cabinet licence: how many cabinets the user may work on (-1 for no limit). Nothing
    /// has granted a licence until HadAuthorizeCount is set, so the count starts at 0 and the
    /// cabinet lists are capped to none.
    /// </summary>
    public class EquipmentAuthorizingService : AbstractService<EquipmentAuthorizingService>
    {
        public int HadAuthorizeCount { get; set; }

        /// <summary>True when some cabinets are licensed.</summary>
        public bool AuthorizingSolid()
        {
            return HadAuthorizeCount != 0;
        }
    }
}
