/// <summary>
/// Метка компонентов перемещения инструментов (наследников DragHandler)
/// </summary>
public interface IDragComponent
{
}
