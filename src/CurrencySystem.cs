using UnityEngine;

/// <summary>
/// The boot object's currency component; the credits themselves are kept by PlayerState.
/// </summary>
[System.Serializable]
public class CurrencySystem : MonoBehaviour
{
}
