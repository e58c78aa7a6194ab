// Stand-in for the WaterSimple water renderer script: draws nothing here.
using UnityEngine;

public class WaterSimple : MonoBehaviour {
}
