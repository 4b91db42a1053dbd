using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GRAVITYWAR_PC
{
    /// <summary>
    /// Game1 as Program starts it, with its real content, driven one Update at a time. Keys are
    /// held through MonoGame DesktopGL's own key list, and the game's private fields are read and
    /// set through reflection.
    /// </summary>
    class TestGame : Game1
    {
        const string SDL = "libSDL2-2.0.so.0";
        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SDL)] static extern Guid SDL_JoystickGetDeviceGUID(int device_index);
        [DllImport(SDL)] static extern void SDL_JoystickGetGUIDString(Guid guid, byte[] pszGUID, int cbGUID);
        [DllImport(SDL)] static extern int SDL_GameControllerAddMapping(string mappingString);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int device_index);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SDL)] static extern void SDL_JoystickUpdate();
        IntPtr PAD_ONE;

        /// <summary>
        /// Each game's platform hands Keyboard a list of its own, so it is looked up every time.
        /// </summary>
        static List<Keys> HELD_KEYS
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        public TestGame()
        {
            HELD_KEYS.Clear();
            RunOneFrame();
            // The sizes and the media player are static: the game's own reset puts back the sizes an
            // earlier test changed, and a soundtrack it left playing is stopped.
            typeof(Game1).GetMethod("PROC_RESET", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            MediaPlayer.Stop();
        }

        /// <summary>
        /// Runs the given number of updates with the keys held, then releases them.
        /// </summary>
        public void Step(int updates, params Keys[] keys)
        {
            HELD_KEYS.AddRange(keys);
            for (int i = 0; i < updates; i++)
                Update(new GameTime());
            HELD_KEYS.Clear();
        }

        /// <summary>
        /// Draws one frame with the keys held and returns the back buffer.
        /// </summary>
        public Color[] Screen(params Keys[] keys)
        {
            HELD_KEYS.AddRange(keys);
            Draw(new GameTime());
            HELD_KEYS.Clear();
            Color[] pixels = new Color[GraphicsDevice.PresentationParameters.BackBufferWidth * GraphicsDevice.PresentationParameters.BackBufferHeight];
            GraphicsDevice.GetBackBufferData(pixels);
            return pixels;
        }

        /// <summary>
        /// Runs the given number of updates with Start held on pad one, then releases it. The pad
        /// is a virtual SDL game controller whose one button is Start, handed to MonoGame as its
        /// platform does when a pad is plugged in.
        /// </summary>
        public void StepPadStart(int updates)
        {
            if (PAD_ONE == IntPtr.Zero)
            {
                int index = SDL_JoystickAttachVirtual(2, 0, 1, 0);
                byte[] guid = new byte[33];
                SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(index), guid, guid.Length);
                SDL_GameControllerAddMapping(Encoding.ASCII.GetString(guid, 0, 32) + ",pad,start:b0,");
                PAD_ONE = SDL_JoystickOpen(index);
                typeof(GamePad).GetMethod("AddDevice", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { index });
            }
            SDL_JoystickSetVirtualButton(PAD_ONE, 0, 1);
            SDL_JoystickUpdate();
            Step(updates);
            SDL_JoystickSetVirtualButton(PAD_ONE, 0, 0);
            SDL_JoystickUpdate();
        }

        public T Get<T>(string name)
        {
            return (T)Field(name).GetValue(this);
        }

        public void Set(string name, object value)
        {
            FieldInfo field = Field(name);
            field.SetValue(this, Convert.ChangeType(value, field.FieldType));
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        }
    }
}
