/*
 * Keeps one static figure object. CloseFigure clears the reference before destroying all nav
 * panels and that object, so any later call does nothing until figureManager is set again.
 */
using UnityEngine;

public class FigureManager : MonoBehaviour
{
    /**清除Prefab图层***/

    public static GameObject figureManager;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void ShowFigure()
    {

    }

    public static void CloseFigure()
    {
        if (figureManager != null)
        {
            GameObject deletemanager = figureManager;
            figureManager = null;
            NavBtn.DestroyAllPanel();
            Destroy(deletemanager);
        }
    }

    public void Close()
    {
        CloseFigure();
    }
}
