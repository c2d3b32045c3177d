/*
 * Serializable player settings: volume, mute flag, play mode and list visibility, with Create
 * supplying the defaults.
 */
using System;

namespace CPlayer
{
    [Serializable]
    public struct TMusic_Config
    {
        public byte Volume;
        public bool Mute;
        public TPlay_Media_Mode Play_Mode;
        public bool Show_List;

        public static TMusic_Config Create()
        {
            // A struct local must have every field assigned before it is returned.
            TMusic_Config config;
            config.Volume = 15;
            config.Play_Mode = TPlay_Media_Mode.Cycle;
            config.Show_List = true;
            config.Mute = false;  
            return config;
        }
    }
}
