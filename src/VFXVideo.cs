using UnityEngine;

/// <summary>
/// A looping effect clip shown on its own game object. There is no video decoder here: it keeps the
/// object its owner moves and scales, and the time the clip has been playing.
/// </summary>
public class VFXVideo
{
    public GameObject videoGameObject;
    public float totalElapsed;

    public VFXVideo(Vector3 position)
    {
        videoGameObject = new GameObject();
        videoGameObject.transform.position = position;
    }

    public void play()
    {
        totalElapsed = 0f;
    }

    public void update(float elapsed)
    {
        totalElapsed += elapsed;
    }
}
