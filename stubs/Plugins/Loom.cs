// Stand-in for the Loom helper script (a community script that is not served).
using UnityEngine;

public class Loom : MonoBehaviour
{
    static Loom current;

    // Puts one Loom on a "Loom" object, once (again after the world was emptied).
    public static void Initialize()
    {
        if (!current)
        {
            current = new GameObject("Loom").AddComponent<Loom>();
        }
    }
}
