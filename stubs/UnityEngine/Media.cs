// Stand-in for the engine's sprites and sounds: no renderer and no audio device, only their state.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class AudioSource : Component
    {
        // Remembered for the host's screen.
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
