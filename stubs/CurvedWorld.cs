// Stand-in for the Curved World shader asset's controller: it keeps the bend it is given.
namespace VacuumShaders.CurvedWorld
{
	public class CurvedWorld_Controller : UnityEngine.MonoBehaviour
	{
		public UnityEngine.Vector3 bend;
		public void SetBend(UnityEngine.Vector3 newBend) => bend = newBend;
	}
}
