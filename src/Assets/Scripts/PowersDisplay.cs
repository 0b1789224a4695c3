/*
 * Panel showing the name, description and effect of the hovered power; Awake publishes the single
 * instance that PowerButton writes to, before any hover event.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI; 

public class PowersDisplay : MonoBehaviour
{
    public static PowersDisplay instance;

    [SerializeField] TextMeshProUGUI txtName;
    [SerializeField] TextMeshProUGUI txtDescription;
    [SerializeField] TextMeshProUGUI txtDoes;

    private void Awake()
    {
        instance = this;
    }

    public void SetDescription(string name, string description, string does)
    {
        txtName.text = name; 
        txtDescription.text = description; 
        txtDoes.text = does; 
    }
}
