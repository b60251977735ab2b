/*
 * Destroys its own GameObject, checked every frame, as soon as it has no child transforms left.
 */
using UnityEngine;

public class ElementContainer : MonoBehaviour
{
    public bool missile = false;
    
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        if (this.transform.childCount <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
