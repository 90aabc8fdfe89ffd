/*
 * Scrolls a material's texture offset by uvAnimationRate per second, accumulating the total in
 * uvOffset.
 */
using UnityEngine;

public class ScrollingUVs_Layers : MonoBehaviour {
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_MainTex";
    
    Vector2 uvOffset = Vector2.zero;

    void LateUpdate() 
    {
        uvOffset += ( uvAnimationRate * Time.deltaTime );
        // The offset keeps growing while the renderer is disabled. Because sharedMaterial is
        // changed, every object using that material scrolls.
        if( GetComponent<Renderer>().enabled )
        {
            GetComponent<Renderer>().sharedMaterial.SetTextureOffset( textureName, uvOffset );
        }
    }
}
