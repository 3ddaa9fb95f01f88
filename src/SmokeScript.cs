/*
 * After timeOut seconds, stops any child particle emitter and sets its animator to self-destruct
 * once its particles die out; the smoke object itself is not destroyed here.
 */
using UnityEngine;

public class SmokeScript : MonoBehaviour
{
    public float timeOut=0.5f;
    void Start()
    {
        Invoke("KillObject", timeOut);
    }

    public void KillObject()
    {
        ParticleEmitter gameObjectsEmitor = gameObject.GetComponentInChildren<ParticleEmitter>();
        if (gameObjectsEmitor != null)
        {
            gameObjectsEmitor.emit = false;
        }
        ParticleAnimator gameObjectParticleAnimator = gameObject.GetComponentInChildren<ParticleAnimator>();
        if (gameObjectParticleAnimator != null)
        {
            gameObjectParticleAnimator.autodestruct = true;
        }
    }

}
