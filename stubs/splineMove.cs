// Stand-in for SWS.splineMove, a path-following asset: empty; the host reports where the walkers arrive.
namespace SWS
{
    public class splineMove : UnityEngine.MonoBehaviour { }
}
