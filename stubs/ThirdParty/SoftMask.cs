// Stand-in for the "Soft Mask for Unity UI" plugin: the SoftMask component (only toggled on and off by the game; it draws nothing here).
using UnityEngine.EventSystems;

namespace SoftMasking
{
    public class SoftMask : UIBehaviour { }
}
