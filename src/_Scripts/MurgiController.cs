// The chicken wanders off and hides as the dog does.
public class MurgiController : DoggyController
{
}
