/*
 * Adds a GameObject field, barcodeScanner, to the Character class.
 */
using UnityEngine;
using Miyamasu;

namespace Yandere{
public partial class Character : MonoBehaviour {
GameObject barcodeScanner;
}
}
