// Stand-in for the SwipeControl plug-in: a value from 0 to maxValue that a mouse drag inside the
// mouse rect steps by one per partWidth pixels (or, with clickEdgeToSwitch, a click in an edge rect
// steps by one), and a smoothValue that eases toward it each frame. Own code, written from the
// scripts' calls.
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
    public int currentValue;
    public int startValue;
    public int maxValue = 1;
    public float partWidth = 100;
    public bool skipAutoSetup;
    public bool clickEdgeToSwitch = true;
    public float smoothValue { get; private set; }
    Rect mouseRect, leftEdgeRect, rightEdgeRect;
    bool dragging;
    float dragStartX;
    int dragStartValue;

    public void Start()
    {
        if (!skipAutoSetup) Setup();
    }

    // In GUI coordinates: y grows downward from the top of the screen.
    public void SetMouseRect(Rect rect) { mouseRect = rect; }

    // A fifth of the mouse rect at each side.
    public void CalculateEdgeRectsFromMouseRect()
    {
        float edge = mouseRect.width / 5;
        leftEdgeRect = new Rect(mouseRect.x, mouseRect.y, edge, mouseRect.height);
        rightEdgeRect = new Rect(mouseRect.x + mouseRect.width - edge, mouseRect.y, edge, mouseRect.height);
    }

    public void Setup()
    {
        currentValue = Clamped(startValue);
        smoothValue = currentValue;
        dragging = false;
    }

    int Clamped(int value) { return value < 0 ? 0 : value > maxValue ? maxValue : value; }

    public void Update()
    {
        Vector2 point = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        if (Input.GetMouseButtonDown(0) && mouseRect.Contains(point))
        {
            if (clickEdgeToSwitch && leftEdgeRect.Contains(point)) currentValue--;
            else if (clickEdgeToSwitch && rightEdgeRect.Contains(point)) currentValue++;
            else
            {
                dragging = true;
                dragStartX = point.x;
                dragStartValue = currentValue;
            }
        }
        if (dragging && Input.GetMouseButton(0)) currentValue = dragStartValue + (int)((dragStartX - point.x) / partWidth);
        else dragging = false;
        currentValue = Clamped(currentValue);
        smoothValue += (currentValue - smoothValue) * Mathf.Clamp(Time.deltaTime * 8, 0, 1);
    }
}
