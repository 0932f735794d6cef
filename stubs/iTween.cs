// A small working replacement for the iTween tween library, not the library itself: MoveTo and
// ShakePosition with the keys this project passes, written from its callers.
using System.Collections;
using UnityEngine;

/// <summary>
/// One tween: a component that the moved object carries while it tweens, stepped each frame by the
/// engine and removed when done, after which onComplete is sent to onCompleteTarget.
/// </summary>
public class iTween : MonoBehaviour
{
    bool shake;
    Vector3 target;
    float duration;
    float elapsed;
    bool begun;
    Vector3 from;
    string onComplete;
    GameObject onCompleteTarget;

    /// <summary>Key, value pairs; keys are read without regard to case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves from where the object is when the tween starts to "position", evenly over "time" seconds.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false, (Vector3)args["position"]);
    }

    /// <summary>For "time" seconds, puts the object at its start plus a random offset within "amount", then back.</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, args, true, (Vector3)args["amount"]);
    }

    static void Launch(GameObject target, Hashtable args, bool shake, Vector3 vector)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.shake = shake;
        tween.target = vector;
        tween.duration = System.Convert.ToSingle(args["time"]);
        tween.onComplete = args["onComplete"] as string;
        tween.onCompleteTarget = args["onCompleteTarget"] as GameObject ?? target;
    }

    void Update()
    {
        if (!begun)
        {
            begun = true;
            from = transform.position;
        }
        elapsed += Time.deltaTime;
        if (elapsed < duration)
        {
            if (shake)
            {
                transform.position = from + new Vector3(Random.Range(-target.x, target.x), Random.Range(-target.y, target.y), Random.Range(-target.z, target.z));
            }
            else
            {
                transform.position = from + (target - from) * (elapsed / duration);
            }
            return;
        }
        transform.position = shake ? from : target;
        Destroy(this);
        if (onComplete != null) onCompleteTarget.SendMessage(onComplete);
    }
}
