/// <summary>
/// The attachable part the deep fryer adds to each food it takes in.
/// </summary>
public class DeepFryingFood : AttachableComponent {
}
