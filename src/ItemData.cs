using UnityEngine;
using System.Xml.Serialization;


public partial class ItemData : MonoBehaviour
{
}
