/*
 * Shows the character selection canvas that matches the chosen mode and keeps its border strips
 * scrolling.
 */
using UnityEngine;

public class charType : MonoBehaviour {
    private GameController controller;

    #region Variables
    
    public float speedTop = 0.4f;
    public float speedBottom = -0.4f;
    
    public Canvas regular;
    public Canvas team;
    public Canvas practice;
    
    public GameObject topBorder;
    public GameObject bottomBorder;

    #endregion

    void Awake()
    {
        controller = GameController.controller;
    }
    private void scrollingBorders()
    {
        // The offset comes from total elapsed time instead of being accumulated, so the strips
        // move at a steady rate. At 10 s with speedTop 0.4 the top offset is 4.
        topBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedTop, 0f);
        bottomBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedBottom, 0f);
    }

    void Start()
    {
        // Practice mode takes priority over teams; any other case gets the regular canvas.
        if (controller.Mode == "Practice")
            practice.gameObject.SetActive(true);

        else if (controller.teams)
            team.gameObject.SetActive(true);

        else
            regular.gameObject.SetActive(true);

    }
	
	void Update ()
    {
        scrollingBorders();
	}
}
