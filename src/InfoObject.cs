/*
 * Temporary text popup: Update destroys it after lifeTime seconds, and each Init overload fills
 * the text or destroys the object at once on an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoObject : MonoBehaviour
{
    public Text textInfo;
    public float lifeTime;
    private float timer;
    private LANRIDORTextLocalizator txtLocal;

    public virtual void Start()
    {

    }

    private void Update()
    {
        timer += Time.deltaTime;

        // The test is strict, so a lifeTime of 0 is passed on the first frame with a positive
        // delta.
        if (timer > lifeTime)
        {
            Destroy(gameObject);
        }
    }

    public void Init(string text)
    {
        if (text == string.Empty)
        {
            Destroy(gameObject);
        }
        else
        {
            textInfo.text = text;
        }
    }

    public void Init(string text, string key)
    {
        if (text == string.Empty)
        {
            Destroy(gameObject);
        }
        else
        {
            txtLocal = textInfo.GetComponent<LANRIDORTextLocalizator>();
            // The key is used only when it is non-null, the label has a localizer and GetText(key,
            // 0) is non-empty; otherwise the literal text is shown.
            if (key != null && txtLocal != null && LANRIDORLocalization.Instance.GetText(key, 0) != string.Empty)
            {
                txtLocal.TextKey = key;
            }
            else
            {
                textInfo.text = text;
            }
        }    
    }
}
