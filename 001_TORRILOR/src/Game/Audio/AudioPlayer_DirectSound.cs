using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using TORRILOR.Game.Assets.Types;
using TORRILOR.Util;
using System.Runtime.Remoting;
using System.Collections;
using System.Collections.Generic;
namespace TORRILOR.Game.Audio {
    /// <summary>
    /// This is a playback for .wav files using DirectSound. The player maintains
    /// a pre-allocated pool of DirectSound buffers (this is needed in order to
    /// keep the playback lag to a minimum). All sounds are then loaded into the
    /// preallocated pool of buffers round robbin style. The class throws away any
    /// new play requests once the allocated pools are saturated (this is current
    /// behavior that could be improved upon).
    /// </summary>
    class AudioPlayer_DirectSound : IAudioPlayer {

        #region Properties and Fields - Public
        /// <summary>
        /// True only when the static constructor obtained a DirectSound object; the field is
        /// readonly, so this never changes for the life of the process.
        /// </summary>
        public static bool IsDirectSoundUsable {
            get {
                return m_DirectSoundManager != null;
            }
        }
        #endregion
        #region Properties and Fields - Interface
        public bool IsAvailable {
            get {
                return IsDirectSoundUsable;
            }
        }
        public string Name {
            get {
                return "DirectSound";
            }
        }

        #endregion

        #region Methods - Constructors
        /// <summary>
        /// Runs once per AppDomain. A failed HRESULT is only logged, never thrown; when no object
        /// comes back the manager stays null and every Play throws InvalidOperationException.
        /// </summary>
        static AudioPlayer_DirectSound() {
            IDirectSound directSound = null;

            // Passing IntPtr.Zero as the device GUID selects the default playback device.
            long hResult;
            try {
                hResult = DirectSoundCreate(IntPtr.Zero, out directSound, IntPtr.Zero);
            } catch (DllNotFoundException) {
                // No dsound.dll (not Windows): AudioManager falls back to the SoundPlayer.
                hResult = -1;
            }

            if (hResult != 0) {
                Log.Warning("Failed to initialize direct sound error: " + hResult, "AudioPlayer_DirectSound");
            }

            if (directSound != null) {
                // The desktop window is used as the cooperative-level owner, so no application
                // window has to exist before the first sound.
                directSound.SetCooperativeLevel(GetDesktopWindow(), DirectSoundCooperativeLevel.DSSCL_PRIORITY);
                m_DirectSoundManager = new DirectSoundBufferPoolManager(directSound);
                // Play compares against this thread ID, so it must be recorded on the thread that
                // created the COM object.
                m_InitThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
            }
        }
        #endregion

        #region Methods - Public
        public void Play(SoundAsset asset) {
            if (asset == null) {
                throw new ArgumentNullException();
            }

            if (!IsDirectSoundUsable) {
                throw new InvalidOperationException("No DirectSound support.");
            }

            //In a deadlock case; DirectSound outlives the AppDomain Context and gets disowned by TransparentProxy.
            //This produces a COMException (System.Runtime.InteropServices.COMException) when calling; IDirectSoundBuffer::Lock
            //@see http://msdn.microsoft.com/en-us/magazine/cc164128.aspx#S3 (COM Interop - How .NET and Uses Objects)
            if( m_InitThreadID != System.Threading.Thread.CurrentThread.ManagedThreadId ) {
                Log.Warning("The audio player was initialized on a different thread.");
                //lets try to rectify the dead-lock
                TORRILOR.Util.EventHelper.RaiseAsync(new UIAction(()=> {
                    Play( asset );
                }));                
                return;
            }
            
            try {
                // Null means the size class for this sound is full and every buffer in it is still
                // playing; the request is dropped without any message.
                IDirectSoundBuffer buffer = m_DirectSoundManager.GetNextSoundBufferFor( asset.Source );
                
                if (buffer != null) {
                    // A reused buffer can still hold the cursor where its last sound ended, so it
                    // is rewound before playing.
                    buffer.SetCurrentPosition(0);
                    buffer.Play(0, 0, 0);
                }
            } catch (Exception ex) {
                // Any COM or stream failure is logged and swallowed, so a broken sound never
                // propagates into game code.
                Log.Error(ex, "Failed to play sound " + ex.Message);
                ExceptionUtil.Swallow(ex);
            }
        }
        #endregion

        #region External - Native methods
        [DllImport("dsound.dll", CallingConvention = CallingConvention.StdCall, SetLastError=true, CharSet=CharSet.Unicode, ExactSpelling=true, EntryPoint="DirectSoundCreate")]
        private static extern long DirectSoundCreate(IntPtr GUID, [MarshalAs(UnmanagedType.Interface)] out IDirectSound directSound, IntPtr unknownOuter);

        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        private static extern IntPtr GetDesktopWindow();
        #endregion

        #region Internal - Static methods
        /// <summary>
        /// Returns null if the created object is not an IDirectSoundBuffer. The wave format stays
        /// pinned only for the duration of the native call; finally frees the handle even when
        /// CreateSoundBuffer throws.
        /// </summary>
        private static IDirectSoundBuffer CreateSoundBuffer(IDirectSound directSound, WaveFormat waveFormat, uint bufferSize) {
            BufferDescription bufferDescription = new BufferDescription();
            // DirectSound checks dwSize against the struct size, so it must come from
            // Marshal.SizeOf.
            bufferDescription.dwSize = Marshal.SizeOf(bufferDescription);
            bufferDescription.dwFlags = DirectSoundBufferCaps.DSBCAPS_GLOBALFOCUS;
            bufferDescription.dwBufferBytes = bufferSize;

            // lpwfxFormat carries a raw address, so the struct must not move while native code
            // reads it.
            GCHandle gcHandle = GCHandle.Alloc(waveFormat, GCHandleType.Pinned);

            Object result;

            try {
                bufferDescription.lpwfxFormat = gcHandle.AddrOfPinnedObject();
                bufferDescription.guidAlgo = System.Guid.Empty;

                directSound.CreateSoundBuffer(bufferDescription, out result, IntPtr.Zero);
            } finally {
                gcHandle.Free();
            }

            return result as IDirectSoundBuffer;
        }

        /// <summary>
        /// The reader must be positioned at the first sample byte, which is where GetWaveDataLength
        /// leaves it. Only the first region is written, because a lock starting at offset 0 for no
        /// more than the buffer size fits in one region.
        /// </summary>
        private static void SetSoundData(BinaryReader reader, IDirectSoundBuffer buffer, int bufferSize, int audioLengthInBytes) {
            IntPtr ptr1;
            IntPtr ptr2;
            int bytes1;
            int bytes2;

            buffer.Lock(0, (uint)bufferSize, out ptr1, out bytes1, out ptr2, out bytes2, DirectSoundBufferLockFlag.None);

            // The buffer is zero-filled first so the tail is silent rather than left over from a
            // longer earlier sound. For example, a 12000-byte sound in a 30000-byte buffer leaves
            // 18000 bytes of silence.
            Marshal.Copy(new Byte[bufferSize], 0, ptr1, bufferSize);

            // If the file holds fewer bytes than its declared data size, ReadBytes returns a
            // shorter array and this copy throws; Play logs and swallows the exception.
            Marshal.Copy(reader.ReadBytes(audioLengthInBytes), 0, ptr1, audioLengthInBytes);

            buffer.Unlock(ptr1, bytes1, ptr2, bytes2);
        }

        /// <summary>
        /// Offset 16 holds the fmt chunk size. Past the fmt body come the data tag and then the
        /// data size; for a 16-byte fmt chunk the data size is read at 40, and the reader ends at
        /// 44, where the samples begin. A data chunk must follow fmt directly.
        /// </summary>
        private static uint GetWaveDataLength(BinaryReader reader) {
            reader.BaseStream.Seek(16, SeekOrigin.Begin);
            reader.BaseStream.Seek(reader.ReadInt32() + WAVE_FILE_RATE_HEADER_POSITION, SeekOrigin.Begin);

            return reader.ReadUInt32();
        }
        #endregion

        #region Internal - Static Properties and Fields
        /// <summary>
        /// These are byte offsets in the standard 44-byte PCM wave header.
        /// </summary>
        private const Int32 WAVE_FILE_RATE_HEADER_POSITION = 24;
        private const Int32 WAVE_FILE_CHANNELS_HEADER_POSITION = 22;
        private const Int32 WAVE_FILE_BITS_HEADER_POSITION = 34;

        /// <summary>
        /// Null when DirectSound could not be created; it is set only in the static constructor.
        /// </summary>
        private static readonly DirectSoundBufferPoolManager m_DirectSoundManager;
        //we mark the thread ID so we can fix deadlock issues on UIActions
        private static readonly int m_InitThreadID;
        #endregion

        #region Internal - Enumerations
        /// <summary>
        /// Mirrors WAVEFORMATEX. Pack = 2 keeps it at 18 bytes with no padding, so the field order
        /// and types must not change. It is also the Hashtable key for pools, and default struct
        /// equality compares every field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        internal struct WaveFormat {
            private WaveFormatEncoding waveFormatTag;
            private Int16 channels;
            private Int32 sampleRate;
            private Int32 averageBytesPerSecond;
            private Int16 blockAlign;
            private Int16 bitsPerSample;
            private Int16 extraSize;

            /// <summary>
            /// The format tag is always set to PCM, whatever the file header says. A stream shorter
            /// than 36 bytes makes BitConverter throw.
            /// </summary>
            public WaveFormat(BinaryReader reader) {
                waveFormatTag = WaveFormatEncoding.Pcm;

                reader.BaseStream.Seek(0, SeekOrigin.Begin);

                byte[] headerInfo = reader.ReadBytes(36);

                channels = BitConverter.ToInt16(headerInfo, WAVE_FILE_CHANNELS_HEADER_POSITION);
                sampleRate = BitConverter.ToInt32(headerInfo, WAVE_FILE_RATE_HEADER_POSITION);
                
                bitsPerSample = BitConverter.ToInt16(headerInfo, WAVE_FILE_BITS_HEADER_POSITION);
                
                // Integer division: 8-bit mono gives 1 and 16-bit stereo gives 4. At 44100 Hz,
                // 16-bit stereo yields 176400 average bytes per second.
                blockAlign = (Int16)(channels * (bitsPerSample / 8));
                
                averageBytesPerSecond = sampleRate * blockAlign;
                
                extraSize = 0;
            }
        }

        public enum WaveFormatEncoding : ushort {
            Unknown = 0,
            Pcm     = 1,
            Adpcm   = 2,
        }

        /// <summary>
        /// A class rather than a struct, so the interop layer passes it to CreateSoundBuffer by
        /// reference, as the native call expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        internal class BufferDescription {
            public Int32 dwSize;
            [MarshalAs(UnmanagedType.U4)]
            public DirectSoundBufferCaps dwFlags;
            public UInt32 dwBufferBytes;
            public Int32 dwReserved;
            public IntPtr lpwfxFormat;
            public Guid guidAlgo;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        internal class BufferCaps {
            public Int32 dwSize;
            public Int32 dwFlags;
            public Int32 dwBufferBytes;
            public Int32 dwUnlockTransferRate;
            public Int32 dwPlayCpuOverhead;
        }

        [Flags]
        internal enum DirectSoundBufferLockFlag : uint {
            None = 0,
            FromWriteCursor = 1,
            EntireBuffer = 2
        }

        [Flags]
        internal enum DirectSoundCooperativeLevel : uint {
            DSSCL_NORMAL = 0x00000001,
            DSSCL_PRIORITY = 0x00000002,
            DSSCL_EXCLUSIVE = 0x00000003,
            DSSCL_WRITEPRIMARY = 0x00000004
        }

        #region Flags - DirectSoundBufferCaps
        [Flags]
        internal enum DirectSoundBufferCaps : uint {
            /// <summary>
            /// The buffer is a primary buffer. Buffers of this type are not typically played back, although this is permitted.
            /// </summary>
            DSBCAPS_PRIMARYBUFFER = 0x00000001,

            /// <summary>
            /// The buffer should be created in memory that can be accessed directly by system components. Hardware-mixing buffers are typically stored in on-board sound memory, not main memory.
            /// </summary>
            DSBCAPS_STATIC = 0x00000002,

            /// <summary>
            /// The buffer should preferentially be placed in the memory space used by hardware mixing. If it is not possible to mix the sound in hardware for reasons such as limited hardware resources or no hardware support, buffer creation fails with an error. If this flag is not specified, the buffer is placed in software-mixing memory and does not fail. This flag cannot be used with the DSBCAPS_LOCSOFTWARE flag.
            /// When used with the primary buffer (with the DSBCAPS_PRIMARYBUFFER flag specified), this flag initializes the DSSPEAKERCONFIG content to the use the most capable hardware.
            /// </summary>
            DSBCAPS_LOCHARDWARE = 0x00000004,

            /// <summary>
            /// The buffer should preferentially be placed in software memory where it can be processed by software mixing. If it is not possible to mix the sound in software for reasons such as a lack of available memory, buffer creation fails with an error. If this flag is not specified, the buffer is placed in memory on the sound device if possible. This flag cannot be used with the DSBCAPS_LOCHARDWARE flag.
            /// </summary>
            DSBCAPS_LOCSOFTWARE = 0x00000008,

            /// <summary>
            /// The buffer has 3D control capability. This flag is required if the buffer is to be used with the IDirectSound3DListener or IDirectSound3DBuffer interface.
            /// When this flag is specified, the DSBCAPS_CTRLFREQUENCY, DSBCAPS_CTRLPAN, and DSBCAPS_CTRLVOLUME flags are ignored.
            /// </summary>
            DSBCAPS_CTRL3D = 0x00000010,

            /// <summary>
            /// The buffer has frequency control capability.
            /// </summary>
            DSBCAPS_CTRLFREQUENCY = 0x00000020,

            /// <summary>
            /// The buffer has pan control capability. This flag cannot be set on a buffer that also has DSBCAPS_CTRL3D specified.
            /// </summary>
            DSBCAPS_CTRLPAN = 0x00000040,

            /// <summary>
            /// The buffer has volume control capability.
            /// </summary>
            DSBCAPS_CTRLVOLUME = 0x00000080,

            /// <summary>
            /// The buffer has position notification capability.
            /// </summary>
            DSBCAPS_CTRLPOSITIONNOTIFY = 0x00000100,

            /// <summary>
            /// The buffer supports effects processing. This flag cannot be combined with DSBCAPS_PRIMARYSOUNDBUFFER, DSBCAPS_CTRLVOLUME, DSBCAPS_CTRLFREQUENCY, DSBCAPS_CTRLPAN, or DSBCAPS_CTRL3D.
            /// </summary>
            DSBCAPS_CTRLFX = 0x00000200,

            /// <summary>
            /// The buffer behaves in exactly the same manner as if focus controls were enabled. Focus controls allow applications to either share sounds with other applications, or to cause their sounds to become silent when they no longer have the focus.
            /// This flag is used only with buffers that are to be played back; it should not be used with primary buffers. This flag cannot be combined with DSBCAPS_GLOBALFOCUS.
            /// </summary>
            DSBCAPS_STICKYFOCUS = 0x00004000,

            /// <summary>
            /// The buffer behaves as if it had been created with the GetForegroundFocus parameter. Focus controls allow applications to either share sounds with other applications, or to cause their sounds to become silent when they no longer have the focus.
            /// This flag is used only with buffers that are to be played back; it should not be used with primary buffers. This flag cannot be combined with DSBCAPS_STICKYFOCUS.
            /// </summary>
            DSBCAPS_GLOBALFOCUS = 0x00008000,

            /// <summary>
            /// The full (accurate) play cursor position is returned by the IDirectSoundBuffer::GetCurrentPosition method.
            /// </summary>
            DSBCAPS_GETCURRENTPOSITION2 = 0x00010000,

            /// <summary>
            /// The buffer should be muted if the 3D position of the sound is at or beyond the distance specified by the DS3D_DEFAULTMAXDISTANCE constant. This flag is valid only for buffers that are created with DSBCAPS_CTRL3D. In order to use this flag, the device must also support the DSCAPS_MUTE3DATMAXDISTANCE capability. This flag is new for DirectX 8.0.
            /// </summary>
            DSBCAPS_MUTE3DATMAXDISTANCE = 0x00020000,

            /// <summary>
            /// The hardware sound mixer is not immediately allocated when the device buffer is created. The hardware resources are allocated only when the device buffer is played. This flag is new for DirectX 8.0.
            /// </summary>
            DSBCAPS_LOCDEFER = 0x00040000
        }
        #endregion

        #region Flags - Status
        /// <summary>
        /// GetStatus returns a bitmask of these values.
        /// </summary>
        [Flags]
        internal enum DirectSoundBufferStatus : uint {
            /// <summary>
            /// Buffer is playing. This status flag is set on the buffer by the Direct Sound 
            /// engine when the buffer is playing, and cleared when it is stopped. You can 
            /// change this flag and the status will change accordingly.
            /// </summary>
            DSBSTATUS_PLAYING = 0x00000001,

            /// <summary>
            /// The buffer was lost and needs to be restored. Buffers can be lost if there 
            /// were not enough resources to allocate them or when the sound hardware is taken away.
            /// </summary>
            DSBSTATUS_BUFFERLOST = 0x00000002,

            /// <summary>
            /// The buffer is looping.
            /// </summary>
            DSBSTATUS_LOOPING = 0x00000004,

            /// <summary>
            /// This status flag is set on a successful creation of a sound buffer and its 
            /// location is in hardware memory.
            /// </summary>
            DSBSTATUS_LOCHARDWARE = 0x00000008,

            /// <summary>
            /// This status flag is set on a successful creation of a sound buffer and its 
            /// location is in software memory.
            /// </summary>
            DSBSTATUS_LOCSOFTWARE = 0x00000010,

            /// <summary>
            /// The buffer's play has been terminated because its priority was not 
            /// the highest and the buffer was not able to preempt another buffer.
            /// </summary>
            DSBSTATUS_TERMINATED = 0x00000020
        }
        #endregion

        #region Flags - Play
        [Flags]
        internal enum DirectSoundPlayFlags : uint {
            DSBPLAY_LOOPING = 0x00000001,
            DSBPLAY_LOCHARDWARE = 0x00000002,
            DSBPLAY_LOCSOFTWARE = 0x00000004,
            DSBPLAY_TERMINATEBY_TIME = 0x00000008,
            DSBPLAY_TERMINATEBY_DISTANCE = 0x00000010,
            DSBPLAY_TERMINATEBY_PRIORITY = 0x00000020
        }
        #endregion
        #endregion

        #region Internal - Internal classes
        /// <summary>
        /// Holds one pool per wave format. Buffers are created lazily and never released; a pool
        /// tops out at 10×30000 + 4×80000 + 2×200000 = 1,020,000 bytes.
        /// </summary>
        internal class DirectSoundBufferPool {
            #region Public - Constants
            public const Int32 SMALL_BUFFER_SIZE  = 30 * 1000;
            public const Int32 MEDIUM_BUFFER_SIZE = 80 * 1000;
            public const Int32 LARGE_BUFFER_SIZE  = 200 * 1000;
            public const Int32 MAX_SMALL_BUFFERS  = 10;
            public const Int32 MAX_MEDIUM_BUFFERS = 4;
            public const Int32 MAX_LARGE_BUFFERS  = 2;
            #endregion
        
            #region Public - Constructors
            public DirectSoundBufferPool(IDirectSound directSound, WaveFormat waveFormat) {
                m_DirectSound = directSound;
                m_WaveFormat = waveFormat;
            }
            #endregion

            #region Public - Methods
            /// <summary>
            /// Picks the smallest size class that fits; a 50000-byte sound goes to the 80000-byte
            /// class. Returns null when that class is at capacity and all its buffers are busy.
            /// </summary>
            public IDirectSoundBuffer RequestBuffer(BinaryReader reader) {
                UInt32 waveDataLength = GetWaveDataLength(reader);
                
                IList<IDirectSoundBuffer> bufferCollection;
                
                int bufferSize;
                int maxBuffers;

                if (waveDataLength <= SMALL_BUFFER_SIZE) {
                    bufferCollection = m_Buffers[0];
                    bufferSize = SMALL_BUFFER_SIZE;
                    maxBuffers = MAX_SMALL_BUFFERS;
                } else if (waveDataLength <= MEDIUM_BUFFER_SIZE) {
                    bufferCollection = m_Buffers[1];
                    bufferSize = MEDIUM_BUFFER_SIZE;
                    maxBuffers = MAX_MEDIUM_BUFFERS;
                } else if (waveDataLength <= LARGE_BUFFER_SIZE) {
                    bufferCollection = m_Buffers[2];
                    bufferSize = LARGE_BUFFER_SIZE;
                    maxBuffers = MAX_LARGE_BUFFERS;
                } else {
                    Log.Warning("The source sound is too large for the pre-allocated buffers.  Dynamically allocated one...");

                    // This buffer is sized exactly to the data and kept in no list, so every play
                    // of an oversize sound allocates a new buffer.
                    IDirectSoundBuffer buffer = CreateSoundBuffer(m_DirectSound, m_WaveFormat, waveDataLength);
                    SetSoundData(reader, buffer, (int)waveDataLength, (int)waveDataLength);

                    return buffer;
                }

                //we don't really need to lock if we always play on the main thread.
                //we do it anyhow, in case we would want to change the policy later.
                lock( bufferCollection ) {
                    foreach (IDirectSoundBuffer buffer in bufferCollection) {
                        
                        // A lost buffer has to be restored before it can be locked and refilled.
                        if (buffer.GetStatus() == DirectSoundBufferStatus.DSBSTATUS_BUFFERLOST) {
                            buffer.Restore();
                        }

                        // A buffer whose status is not PLAYING alone is reused, and its previous
                        // contents are overwritten.
                        if (buffer.GetStatus() != DirectSoundBufferStatus.DSBSTATUS_PLAYING) {
                            SetSoundData(reader, buffer, bufferSize, (int)waveDataLength);

                            return buffer;
                        }
                    }
                    
                    // The class grows one buffer at a time, up to its maximum.
                    if (bufferCollection.Count < maxBuffers) {
                        IDirectSoundBuffer buffer = CreateSoundBuffer(m_DirectSound, m_WaveFormat, (uint)bufferSize);

                        bufferCollection.Add(buffer);

                        SetSoundData(reader, buffer, bufferSize, (int)waveDataLength);

                        return buffer;
                    }
                }                
                return null;
            }
            #endregion

            #region Private - Properties and Fields
            private readonly IDirectSound           m_DirectSound;
            private readonly WaveFormat                 m_WaveFormat;
            /// <summary>
            /// Indexes 0, 1 and 2 are the small, medium and large classes; this order must match
            /// the branches in RequestBuffer.
            /// </summary>
            private readonly IList<IDirectSoundBuffer>[]   m_Buffers = { new System.Collections.Generic.List<IDirectSoundBuffer>(MAX_SMALL_BUFFERS), new System.Collections.Generic.List<IDirectSoundBuffer>(MAX_MEDIUM_BUFFERS), new System.Collections.Generic.List<IDirectSoundBuffer>(MAX_LARGE_BUFFERS) };
            #endregion
        }
        
        /// <summary>
        /// Maps each distinct WaveFormat to its own DirectSoundBufferPool.
        /// </summary>
        internal class DirectSoundBufferPoolManager {
            #region Public - Constructors
            public DirectSoundBufferPoolManager(IDirectSound directSound) {
                m_DirectSound = directSound;
            }        
            #endregion

            #region Public - Methods
            public IDirectSoundBuffer GetNextSoundBufferFor(Stream sourceStream) {
                // The whole source is copied into memory, starting from the beginning whatever the
                // current position. The stream must be seekable and report its Length, and its
                // position is moved afterwards.
                byte[] data = new Byte[sourceStream.Length];
                sourceStream.Seek(0, SeekOrigin.Begin);
                sourceStream.Read(data, 0, (int)sourceStream.Length);


                using (BinaryReader reader = new BinaryReader(new MemoryStream(data, 0, data.Length))) {
                    WaveFormat format = new WaveFormat(reader);

                    // Hashtable allows concurrent readers alongside a single writer, so lookups go
                    // unlocked and only inserts take SyncRoot.
                    DirectSoundBufferPool pool = m_Buffers[format] as DirectSoundBufferPool;
                    if (pool == null) {
                        // We don't expect to add more formats after initialization (this will slow things down).
                        pool = new DirectSoundBufferPool(m_DirectSound, format);
                        lock (m_Buffers.SyncRoot) {
                            m_Buffers[format] = pool;
                            // This only warns; any further format still gets its own pool and
                            // plays.
                            if (m_Buffers.Count > 3) {  // Currently we only play 3 Wave files (each having a different wave format)
                                Log.Warning("More variant wave formats than expected...");
                            }
                        }
                    }

                    return pool.RequestBuffer(reader);
                }
            }
            #endregion
            
            #region Private - Properties and Fields
            private readonly Hashtable m_Buffers = new Hashtable();
            private readonly IDirectSound m_DirectSound;
            #endregion
        }
        #endregion

        #region Internal - Interfaces
        /// <summary>
        /// IUnknown-based COM interfaces bind by vtable slot, so the methods must stay in native
        /// declaration order; inserting or reordering one calls the wrong native method. The same
        /// applies to IDirectSound.
        /// </summary>
        [ComImport, Guid("279AFA85-4981-11CE-A521-0020AF0BE560"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), SuppressUnmanagedCodeSecurity]
        internal interface IDirectSoundBuffer {
            void GetCaps( [MarshalAs(UnmanagedType.LPStruct)]BufferCaps pBufferCaps );
            void GetCurrentPosition(out UInt32 currentPlayCursor, out UInt32 currentWriteCursor);
            void GetFormat();
            [return: MarshalAs(UnmanagedType.I4)]
            int GetVolume();
            void GetPan(out UInt32 pan);
            [return: MarshalAs(UnmanagedType.I4)]
            int GetFrequency();
            [return: MarshalAs(UnmanagedType.U4)]
            DirectSoundBufferStatus GetStatus();
            void Initialize([In, MarshalAs(UnmanagedType.Interface)]IDirectSound directSound, [In]BufferDescription desc);
            /// <summary>
            /// The second pointer and count describe the wrapped part of the lock, if the region
            /// wraps around the end of the buffer.
            /// </summary>
            void Lock(Int32 dwOffset, UInt32 dwBytes, out IntPtr audioPtr1, out Int32 audioBytes1, out IntPtr audioPtr2, out Int32 audioBytes2, [MarshalAs(UnmanagedType.U4)]DirectSoundBufferLockFlag dwFlags);
            void Play(UInt32 dwReserved1, UInt32 dwPriority, [In, MarshalAs(UnmanagedType.U4)]DirectSoundPlayFlags dwFlags);
            void SetCurrentPosition(UInt32 dwNewPosition);
            void SetFormat([In]WaveFormat pcfxFormat);
            void SetVolume(Int32 volume);
            void SetPan(UInt32 pan);
            void SetFrequency(UInt32 frequency);
            void Stop();
            void Unlock(IntPtr pvAudioPtr1, int dwAudioBytes1, IntPtr pvAudioPtr2, int dwAudioBytes2);
            [PreserveSig]
            int Restore();
        }

        [ComImport, System.Runtime.InteropServices.Guid("279AFA83-4981-11CE-A521-0020AF0BE560"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), SuppressUnmanagedCodeSecurity]
        internal interface IDirectSound {
            void CreateSoundBuffer([In]BufferDescription desc, [MarshalAs(UnmanagedType.Interface)]out object dsDSoundBuffer, IntPtr pUnkOuter);

            void GetCaps(IntPtr caps);

            void DuplicateSoundBuffer([In, MarshalAs(UnmanagedType.Interface)]IDirectSoundBuffer bufferOriginal, [In, MarshalAs(UnmanagedType.Interface)]IDirectSoundBuffer bufferDuplicate);

            void SetCooperativeLevel(IntPtr HWND, [In, MarshalAs(UnmanagedType.U4)]DirectSoundCooperativeLevel dwLevel);

            void Compact();

            void GetSpeakerConfig(IntPtr pdwSpeakerConfig);

            void SetSpeakerConfig(UInt32 pdwSpeakerConfig);

            void Initialize([In, MarshalAs(UnmanagedType.LPStruct)]Guid guid);
        }
        #endregion
    }
}
