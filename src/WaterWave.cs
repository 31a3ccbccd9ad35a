/*
 * Animates a mesh's vertex heights with the sum of two directional waves. Start copies the mesh's
 * vertices, normalizes the two wave directions and converts each wavelength to a wave number. Each
 * Update runs at most once per updatetime seconds, and only vertices within maxEyelength of eyepos
 * are reshaped. For each such vertex, the horizontal sample point is first shifted along both wave
 * directions. Its height is then the sum of two cosines at that shifted point.
 */
using UnityEngine;

public class WaterWave : MonoBehaviour
{
    public float amp_1;
    public float omega_1;
    public float length_1;
    public float phase_1;

    public float amp_2;
    public float omega_2;
    public float length_2;
    public float phase_2;

    public Vector3 waveDirection_1 = new Vector3(5, 0, 4);
    public Vector3 waveDirection_2 = new Vector3(5, 0, -4);

    public Transform eyepos;
    public float maxEyelength = 15.0f;

    private float waveMag_1;
    private float waveMag_2;

    public float updatetime;
    private float curUpdate;
    private Mesh waveMesh;
    private Vector3[] vertices;

    public float scrollSpeed = 0.5f;
    private float waterOffset;

    void Start()
    {
        MeshFilter MF = transform.GetComponent<MeshFilter>();
        waveMesh = MF.mesh;
        vertices = waveMesh.vertices;

        waveDirection_1.Normalize();
        // The wave number is 2π divided by the wavelength, so length_1 = 10 gives about 0.628
        // radians per unit.
        waveMag_1 = 2.0f * Mathf.PI / length_1;
        waveDirection_2.Normalize();
        waveMag_2 = 2.0f * Mathf.PI / length_2;

        if (eyepos == null)
            eyepos = GameObject.FindWithTag("MapCamera").transform;
    }

    // Update is called once per frame
    void Update()
    {
        curUpdate += Time.deltaTime;
        // Throttles the work: with updatetime 0.05 the mesh changes at most about 20 times a
        // second, and resetting curUpdate to 0 drops any leftover time.
        if (curUpdate < updatetime || gameObject == null)
            return;

        curUpdate = 0.0f;

        Vector3 ePos = eyepos.position;

        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vPos = vertices[i];
            // The distance is taken between the vertex's mesh-space position and the eye
            // transform's world position.
            float ToEyeMagnitude = (ePos - vPos).magnitude;

            if (ToEyeMagnitude < maxEyelength)
            {
                float temp_amp_1 = amp_1;
                float temp_amp_2 = amp_2;

                // Amplitudes are damped by z: below -3 they are scaled to 20 %, from -3 up to -1
                // to 60 %, and otherwise kept in full.
                if (vPos.z < -3.0f)
                {
                    temp_amp_1 *= 0.2f;
                    temp_amp_2 *= 0.2f;
                }
                else if (vPos.z < -1.0f)
                {
                    temp_amp_1 *= 0.6f;
                    temp_amp_2 *= 0.6f;
                }

                // Height is dropped so the dot products with the flat wave directions use only the
                // horizontal position.
                Vector3 newPosition = new Vector3(vPos.x, 0, vPos.z);

                newPosition -= ((waveDirection_1 / waveMag_1) * temp_amp_1 * Mathf.Sin(Vector3.Dot(waveDirection_1, newPosition) - omega_1 * Time.time + Mathf.Deg2Rad * phase_1) +
                    (waveDirection_2 / waveMag_2) * temp_amp_2 * Mathf.Sin(Vector3.Dot(waveDirection_2, newPosition) - omega_2 * Time.time + Mathf.Deg2Rad * phase_2));

                // Only y of the stored vertex changes; the shifted point feeds the cosine phases,
                // and the phase fields are not used in this step.
                vertices[i].y = (Mathf.Cos(Vector3.Dot(waveDirection_1, newPosition) - omega_1 * Time.time) * temp_amp_1 +
                    Mathf.Cos(Vector3.Dot(waveDirection_2, newPosition) - omega_2 * Time.time) * temp_amp_2);
            }
        }

        waveMesh.vertices = vertices;

        // waterOffset advances by scrollSpeed per second and the modulo keeps its size below 1.
        if (scrollSpeed != 0)
            waterOffset = (waterOffset + Time.deltaTime * scrollSpeed) % 1;
    }
}
