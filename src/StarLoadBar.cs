using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class: Sets the percentage amount remaining in your star-progressBar
/// </summary>
public class StarLoadBar : MonoBehaviour
{

    public Image healthBar;
    public float health;
    public float maxHealth = 100f;

    void Start()
    {
        healthBar = GetComponent<Image>();
        health = maxHealth;
    }

    /// <summary>
    /// Update : Sets the amount of your current progressBar size
    /// </summary>
    void Update()
    {
        //Sets the amount remaining on your health bar
        healthBar.fillAmount = health / maxHealth;
    }
}
