/// <summary>
/// An Item subclass whose interaction is exactly the Item pickup.
/// </summary>
public class Key : Item
{
    public override void Interact()
    {
        base.Interact();
    }
}
