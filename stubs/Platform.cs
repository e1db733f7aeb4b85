// Stand-in for the maker's Platform library (the controller's backplane), which cannot be had here.
using Stubs;

namespace Platform
{
    public class Platform
    {
        /// <summary>
        /// Selects the slot that the backplane port talks to.
        /// </summary>
        public static void ChangeToSlot(byte slot)
        {
            Modules.Slot = slot;
        }

        public static int GetSlotCount()
        {
            return Modules.Read().SlotCount;
        }

        public static string GetVersion()
        {
            return typeof(Platform).Assembly.GetName().Version.ToString();
        }
    }
}
