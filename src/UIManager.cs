/// <summary>
/// A generic UIManager that handles the display of HUD objects
/// </summary>
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    //Linking
    public Sprite crosshair;
    public Sprite pickupHand;
    public Image crosshairImage;
    public Text  pickupDescription;
    public Text  debug;
    public Slider healthSlider;

    /// <summary>
    /// Global access point, assigned in Awake; with several managers the last one to wake wins.
    /// </summary>
    public static UIManager instance;

    private void Awake()
    {
        if(instance != null)
        {
            // Only logs the duplicate; the line below still replaces the earlier instance.
            Debug.LogError("Singleton Violation!");
        }
        instance = this;
    }

    private void Start()
    {
        // Debug text is optional because UpdateDebug checks it; a missing required link leaves the
        // crosshair and message uninitialised.
        if(crosshairImage == null || pickupDescription == null || healthSlider == null)
        {
            Debug.LogWarning("SOME REFERENCES ARE NOT ALLOCATED YOU FUCKING IDIOT");
            return;
        }
        crosshairImage.sprite      = crosshair;
        pickupDescription.text     = String.Empty;
    }

    private void Update()
    {
        
    }

    public void ChangeCrosshair(int crosshairType)
    {
        // Only 0 selects the crosshair; every other value, such as 1 or -1, shows the pickup hand.
        if (crosshairType == 0)
        {
            crosshairImage.sprite = crosshair;
        }
        else
        {
            crosshairImage.sprite = pickupHand;
        }
    }

    public void ChangePickupMessage(string message)
    {
        pickupDescription.text = message;
    }

    public void InitHealthSlider(float hp)
    {
        // Sets only the maximum; call it before UpdateHealth, since the slider clamps values above
        // its max.
        healthSlider.maxValue = hp;
    }

    public void UpdateHealth(float hp)
    {
        healthSlider.value = hp;
    }

    public void UpdateDebug(string text)
    {
        if(debug != null)
        {
            debug.text = text;
        }
    }
}
