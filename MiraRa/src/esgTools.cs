namespace MiraRa
{
    /// <summary>
    /// The trailing comments give each value. Reordering or inserting members changes the numbers
    /// stored for tools. None and Pointer are the arrow tool; Zoom is the window tool.
    /// </summary>
    public enum esgTools
    {
        Arrow, //0
        Pan,//1
        DrawLine,//2
        DrawPolyline,//3
        DrawPolygon,//4
        DrawRectangle,//5
        DrawEllipse,//6
        DrawTextBox,//7
        DrawDimension,//8
        DrawSymbol,//9
        Window,//10
        Rotate,//11
        DrawArc,//12
        DrawBitmap,//13
        DrawAngle,//14
        DrawPolyDimension,//15
        DrawArcDimension,//16
        DrawCallOut,//17
        DrawCircle,//18
        DrawCenterRectangle,//19
        DrawCompositPolyline,//20
        DrawCompositPolygon,//21
        Move,//22
        None = Arrow,
        Pointer = Arrow,
        Zoom = Window
    }
}
