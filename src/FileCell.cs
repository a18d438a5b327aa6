using UnityEngine;

public class FileCell : MonoBehaviour
{
}
