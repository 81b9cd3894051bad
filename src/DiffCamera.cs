using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One split-screen camera: the sprites it shows and hides.
/// </summary>
public class DiffCamera : MonoBehaviour
{
    public List<SpriteRenderer> obShow = new List<SpriteRenderer>();
    public List<SpriteRenderer> obHide = new List<SpriteRenderer>();
}
