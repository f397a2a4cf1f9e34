/*
 * Reads the binary format produced by Writer, value by value in the order each ISerializable's
 * Deserialize asks for. Nullable values carry a leading tag, where -1 means null. Collections
 * carry a count that must lie in 0..1048576, or SerializationException is thrown. Composite reads
 * create elements through the prototype's New and fill them via Read, which calls back into
 * Deserialize. ReadFromBytes is the entry point for a whole byte buffer, plain or gzip-compressed.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

namespace DataModel
{
    public class Reader
    {
        BinaryReader stream;
        /// <summary>
        /// True only when this reader opened the file itself, in which case Close closes it. A
        /// stream passed in by the caller is left open for the caller to close.
        /// </summary>
        bool internalStream;
        
        public Reader(System.IO.Stream input)
        {
            if( input == null )
            {
                throw new ArgumentNullException("input");
            }
            stream = new BinaryReader( input );
            internalStream = false;
        }
        public Reader(string path)
        {
            // FileShare.None keeps other handles from opening the file while this reader holds it.
            stream = new BinaryReader( new FileStream( path, FileMode.Open, FileAccess.Read, FileShare.None ) );
            internalStream = true;
        }
        public void Close()
        {
            if( internalStream )
            {
                stream.Close();
            }
        }

        public int ReadInt()
        {
            return stream.ReadInt32();
        }

        public bool ReadBool()
        {
            return stream.ReadBoolean();
        }

        public long ReadLong()
        {
            return stream.ReadInt64();
        }

        public double ReadDouble()
        {
            return stream.ReadDouble();
        }

        public string ReadString()
        {
            // Matches Writer.Write(string): one signed byte, -1 for null, 0 for empty, or 1
            // followed by a BinaryReader length-prefixed string.
            int tag = stream.ReadSByte();
            if( tag == -1 )
            {
                return null;
            }
            if( tag < 0 || tag > 1048576 )
            {
                throw new SerializationException();
            }
            else if( tag == 0 )
            {
                return string.Empty;
            }
            return stream.ReadString();
        }

        public byte[] ReadBytes()
        {
            int tag = stream.ReadInt32();
            if( tag == -1 )
            {
                return null;
            }
            if( tag < 0 || tag > 1048576 )
            {
                throw new SerializationException();
            }
            return stream.ReadBytes( tag );
        }

        public string [] ReadStrings()
        {
            int tag = stream.ReadInt32();
            if( tag == -1 )
            {
                return null;
            }
            if( tag < 0 || tag > 1048576 )
            {
                throw new SerializationException();
            }
            string [] values = new string[ tag ];
            for( int i = 0 ; i < tag ; ++ i )
            {
                values[ i ] = ReadString();
            }
            return values;
        }

        public ISerializable Read( ISerializable instance )
        {
            if( instance == null )
            {
                throw new ArgumentNullException("instance");
            }

            // A one-byte tag precedes each object, as Writer.Write(ISerializable) emits. A tag of
            // -1 yields null, and any other accepted value lets the given instance fill itself.
            int tag = stream.ReadSByte();
            if( tag == -1 )
            {
                return null;
            }
            if( tag < 0 || tag > 1048576 )
            {
                throw new SerializationException();
            }

            instance.Deserialize( this );

            return instance;
        }

        public ISerializable[] ReadArray( ISerializable elementInstance )
        {
            int tag = stream.ReadInt32();
            if( tag == -1 )
            {
                return null;
            }
            if( tag < 0 || tag > 1048576 )
            {
                throw new SerializationException();
            }

            // Creating the array with the prototype's runtime type gives it the concrete element
            // type, so the caller can cast the result to that array type. Elements may be null
            // when their tag was -1.
            ISerializable [] retVal = (ISerializable[]) System.Array.CreateInstance( elementInstance.GetType(), tag );
            for( int i = 0 ; i < tag ; ++ i )
            {
                retVal[ i ] = elementInstance.New();
                retVal[ i ] = Read( retVal[ i ] );
            }

            return retVal;
        }

        public System.Collections.ArrayList ReadArrayList( ISerializable elementInstance )
        {
            int tag = stream.ReadInt32();
            if( tag == -1 )
            {
                // Unlike ReadArray, a -1 count here and in the list readers below yields an empty
                // collection, so a collection written as null reads back empty.
                return new ArrayList();
            }
            if( tag < 0 || tag > 1048576 )
            {
                throw new SerializationException();
            }

            ArrayList retVal = new ArrayList( tag );
            for( int i = 0 ; i < tag ; ++ i )
            {
                ISerializable el = elementInstance.New();
                retVal.Add( Read( el ) );
            }

            return retVal;
        }

        public List< T > ReadList< T >( ISerializable elementInstance)
        {
            int tag = stream.ReadInt32();
            if( tag == -1 )
            {
                return new List< T >();
            }
            if( tag < 0 || tag > 1048576 )
            {
                throw new SerializationException();
            }

            List< T > retVal = new List< T >();
            for ( int i = 0; i < tag; ++i )
            {
                ISerializable el = elementInstance.New();
                retVal.Add( (T) Read( el ) );
            }

            return retVal;
        }
        public List<int> ReadList_Int()
        {
            int tag = stream.ReadInt32();
            if (tag == -1)
            {
                return new List<int>();
            }
            if (tag < 0 || tag > 1048576)
            {
                throw new SerializationException();
            }

            List<int> retVal = new List<int>();
            for (int i = 0; i < tag; ++i)
            {
                retVal.Add(ReadInt());
            }

            return retVal;
        }
        public static ISerializable ReadFromBytes( ISerializable o, byte [] bytes )
        {
            if( bytes == null )
            {
                return null;
            }

            MemoryStream ms = new MemoryStream( bytes );

            Reader reader = null;
            // The first two bytes 0x1f 0x8b are the gzip header, so compressed buffers are
            // detected without a flag. Such data then passes through GZipInputStream before
            // reaching the reader.
            bool isGzipped = bytes.Length >= 2 && bytes[0] == 0x1f && bytes[1] == 0x8b;
            GZipInputStream zipStream = null;
            ms.Position = 0;
            if (isGzipped)
            {
                zipStream = new GZipInputStream(ms);
                reader = new Reader(zipStream);
            }
            else
            {
                reader = new Reader(ms);
            }

            // The root object is read without a leading tag, matching Writer.WriteToBytes, which
            // serializes it directly.
            o.Deserialize(reader);
            
            
            // The reader was given an outside stream, so its Close leaves the streams open, and
            // they are closed here explicitly.
            reader.Close();
            ms.Close();
            if( zipStream != null)
            {
                zipStream.Close();
            }
            

            return o;
        }

    }

    public class SerializationException : Exception
    {
        public SerializationException () {}
    }
}
