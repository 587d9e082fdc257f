// Stand-in for BloomAndFlares, the renderer's bloom image effect: only its enabled flag.
using UnityEngine;

public class BloomAndFlares : MonoBehaviour
{
}
