using UnityEngine;

public class FaceBookController : MonoBehaviour
{



   
}
