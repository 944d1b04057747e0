// Stand-in for the ModTool mod loader: the base class it gives mod scripts.
namespace ModTool.Interface {

    public class ModBehaviour : UnityEngine.MonoBehaviour { }
}
