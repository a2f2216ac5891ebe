// Stand-in for the MasterAudio plugin (DarkTonic.MasterAudio). src imports the namespace in seven files but calls
// nothing in it (its sound goes through AudioManager), so the namespace only needs to exist.
namespace DarkTonic.MasterAudio
{
    public static class MasterAudio { }
}
