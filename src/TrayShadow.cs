/*
 * Keeps a shadow under a food item. Each frame it copies the plate rotation, moves to the food's
 * center in x and y, and eases its own material's alpha toward a target. The food is found from
 * the parent. A FoodGameObject is only followed, while a TrayFood gets Kill subscribed to
 * Destroyed and the shadow moved once under a plate, with local z then held at Z_OFFSET.
 */
using UnityEngine;

public class TrayShadow : MonoBehaviour
{
    const float Z_OFFSET = 0.45f;

    Transform tran = null;
    FoodGameObject foodGameObject = null;
    TrayFood trayFood = null;
    Material material;
    int _Alpha;
    float alpha = 1f;
    float targetAlpha;
    Transform foodTransform = null;
    bool switchedParent = false;

    void Start()
    {
        tran = transform;
        
        // A per-shadow material copy lets the alpha change without touching the shared material;
        // OnDestroy destroys the copy.
        material = new Material(renderer.sharedMaterial);
        renderer.material = material;
  
        _Alpha = Shader.PropertyToID("_Alpha");
        targetAlpha = 1f;
    }

    void OnDestroy()
    {
        Destroy(material);
        if (trayFood != null)
        {
            trayFood.Destroyed -= Kill;
        }
    }

    void Update()
    {
        tran.rotation = SingleBehaviour<TrayController>.Instance.GetPlateRotation();

        Vector3 position = tran.position;
        if (foodGameObject != null)
        {
            foodTransform = foodGameObject.trans;
            Vector3 foodCenter = foodTransform.position + foodGameObject.GetCenter();
            position.x = foodCenter.x;
            position.y = foodCenter.y; 
        }
        else if (!switchedParent)
        {   
            // A found TrayFood sets switchedParent below in the same frame, so this subscription
            // happens once.
            trayFood = tran.parent.GetComponent<TrayFood>();
            if (trayFood != null)
            {
                trayFood.Destroyed += Kill;
            }
        }

        if (trayFood != null)
        {
            foodTransform = trayFood.transform;
            Vector3 foodCenter = foodTransform.position + trayFood.GetCenter();
            position.x = foodCenter.x;
            position.y = foodCenter.y;
            if (!switchedParent)
            {
                switchedParent = true;
                tran.parent = SingleBehaviour<TrayController>.Instance.GetAPlate().transform;
            }
        }
        else
        {   
            foodGameObject =  tran.parent.GetComponent<FoodGameObject>();
        }
            
        tran.position = position;

        if (switchedParent) {
            Vector3 p = tran.localPosition;
            p.z = Z_OFFSET;
            tran.localPosition = p;
        }

        // Inverse of the food's x scale while under the food: food at 0.5 gives the shadow scale 2.
        // On a plate the food's scale is no longer inherited, so the scale is 1.
        if (foodTransform != null)
        {
            float s = switchedParent ? 1f : 1f / foodTransform.localScale.x;
            tran.localScale = new Vector3(s, s, s);
        }

        // For values in 0..1, LerpAngle gives the same result as Lerp, easing about a sixth of the
        // gap per frame at 60 fps.
        alpha = Mathf.LerpAngle(alpha, targetAlpha, Time.deltaTime * 10);
        material.SetFloat(_Alpha, alpha);
    }

    void Kill() {
        Destroy(gameObject);
    }

    public void SetTargetAlpha(float targetAlpha)
    {
        this.targetAlpha = targetAlpha;
    }
}
