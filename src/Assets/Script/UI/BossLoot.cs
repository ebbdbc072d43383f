using UnityEngine;

public class BossLoot : MonoBehaviour
{
}
