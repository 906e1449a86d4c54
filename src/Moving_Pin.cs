using UnityEngine;

public class Moving_Pin : MonoBehaviour
{
    public bool False_Lock;
}
