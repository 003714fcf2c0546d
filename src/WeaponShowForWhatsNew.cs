/*
 * Restyles a weapon for display: on Start it copies the properties of materialToChangeTo onto the
 * renderer's material while keeping the weapon's own three textures. If rotate is set, it also
 * spins about its local up axis each frame.
 */
using UnityEngine;

public class WeaponShowForWhatsNew : MonoBehaviour
{

    public Material materialToChangeTo;
    public bool rotate = false;
    public float rotateSpeed = 100;

    void Start()
    {
        if (GetComponent<Renderer>() != null)
        {
            // Reading Renderer.material makes a per-renderer instance. The extra copy holds the
            // textures from before the overwrite and is destroyed once they are reapplied.
            Material originalMat = new Material(GetComponent<Renderer>().material);
            Material newMat = GetComponent<Renderer>().material;

            newMat.CopyPropertiesFromMaterial(materialToChangeTo);
            newMat.SetTexture("_MainTex", originalMat.GetTexture("_MainTex"));
            newMat.SetTexture("_MOSE", originalMat.GetTexture("_MOSE"));
            newMat.SetTexture("_BumpMap", originalMat.GetTexture("_BumpMap"));
            Destroy(originalMat);
        }
    }

    void OnDestroy()
    {
        // The renderer's own material instance, made in Start, goes with the preview.
        if (GetComponent<Renderer>() != null)
        {
            Destroy(GetComponent<Renderer>().material);
        }
    }

    private void Update()
    {
        if (rotate)
        {
            // rotateSpeed is in degrees per second, so at 100 a full turn takes 3.6 s.
            transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed, Space.Self);
        }
    }
}
