[global::System.Serializable]
public class ninja : global::UnityEngine.MonoBehaviour
{
    public ninja() { }
    public virtual void PlayAnimationClip(string anim)
    {
        // Fails without an Animation component on this same object.
        GetComponent<UnityEngine.Animation>().Play(anim);
    }

    public virtual void Main()
    {
            
    }
}
