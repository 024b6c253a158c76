// Replacement of NGUI's UIAtlas for this project, written from the game's calls: the asset that
// holds a UI texture's named sprites. No atlas is shipped, so Resources.Load finds none and
// sprites only keep their names.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
