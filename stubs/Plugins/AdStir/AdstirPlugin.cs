// Stand-in for the AdStir Unity plug-in's banner component: a plain MonoBehaviour that shows
// nothing; the scripts only switch its object on and off.
using UnityEngine;

public class AdstirPlugin : MonoBehaviour
{
}
