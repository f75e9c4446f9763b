/*
 * An empty component that adds no fields or methods of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class TracterHandler : MonoBehaviour {
}
