/*
 * Produces the binary format that Reader consumes, writing values in the order an ISerializable's
 * Serialize calls the Write overloads. Nulls become -1 markers: a signed byte for strings and
 * objects, a 32-bit int for byte arrays and collections, where otherwise an int count precedes the
 * elements. Each object inside a collection gets its own one-byte tag. WriteToBytes serializes a
 * root object into a buffer, optionally gzip-compressed.
 */
using System;
using System.IO;
using System.Collections;
using ICSharpCode.SharpZipLib.GZip;

namespace DataModel
{
    public class Writer
    {
        BinaryWriter stream;
        /// <summary>
        /// Set when the writer created its own FileStream. Close closes only in that case and
        /// leaves a caller's stream open.
        /// </summary>
        bool internalStream;
        
        /// <summary>
        /// 在流中创建该类的新实例
        /// </summary>
        /// <param name="output">设置要写入的流</param>
        public Writer(Stream output)
        {
            if( output == null )
            {
                throw new ArgumentNullException("output");
            }
            stream = new BinaryWriter( output );            
            internalStream = false;
        }
        public Writer(string path, FileMode mode)
        {
            stream = new BinaryWriter( new FileStream( path, mode ) );
            internalStream = true;
        }
        public Writer(string path)
        {
            FileInfo file = new FileInfo(path);
            // Missing parent folders are created first so the FileStream can be opened.
            // FileMode.Create then replaces any existing file.
            if (!Directory.Exists(file.DirectoryName))
            {
                Directory.CreateDirectory(file.DirectoryName);
            }

            stream = new BinaryWriter(new FileStream(path, FileMode.Create));
            
            internalStream = true;
        }
        public void Close()
        {
            // Flush runs first so buffered bytes reach the stream even when it belongs to the
            // caller and is not closed.
            try
            {
                stream.Flush();
            }
            finally
            {
                if( internalStream )
                {
                    stream.Close();
                }
            }
        }
        
        public void Write( int data )
        {
            stream.Write( data );
        }

        public void Write( bool data )
        {
            stream.Write( data );
        }

        public void Write( long data )
        {
            stream.Write( data );
        }

        public void Write( double data )
        {
            stream.Write( data );
        }

        public void Write( string data )
        {
            if( data == null )
            {
                stream.Write( (sbyte) -1 );
                return;
            }
            if( data.Length == 0 )
            {
                stream.Write( (sbyte) 0 );
                return;
            }
            // Empty strings get their own tag so the reader can return string.Empty without
            // reading further. The 1 tag is followed by BinaryWriter's length-prefixed UTF-8 text.
            stream.Write( (sbyte) 1 );
            stream.Write(data);
        }

        public void Write( byte[] data )
        {
            if( data == null )
            {
                // Byte arrays and collections use a four-byte count, so this -1 is an int, unlike
                // the sbyte marker for strings and objects.
                stream.Write( -1 );
                return;
            }

            stream.Write( data.Length );
            stream.Write(data);
        }

        public void Write( string [] data )
        {
            if( data == null )
            {
                stream.Write( -1 );
                return;
            }
            stream.Write( data.Length );
            for( int i = 0, size = data.Length ; i < size ; ++ i )
            {
                Write( data[ i ] );
            }
        }

        public void Write( ISerializable data )
        {
            if( data == null )
            {
                stream.Write( (sbyte) -1 );
                return;
            }
            // Reader.Read checks this byte before calling Deserialize on its instance.
            stream.Write( (sbyte) 1 );
            data.Serialize( this );
        }

        public void Write( ISerializable [] data )
        {
            if( data == null )
            {
                stream.Write( -1 );
                return;
            }
            stream.Write( data.Length );
            for( int i = 0, size = data.Length ; i < size ; ++ i )
            {
                Write( data[ i ] );
            }
        }
        
        public void Write( System.Collections.ArrayList data )
        {
            if( data == null )
            {
                stream.Write( -1 );
                return;
            }
            stream.Write( data.Count );
            for( int i = 0, size = data.Count ; i < size ; ++ i )
            {
                Write( (ISerializable) data[ i ] );
            }
        }

        public void Write<T>(System.Collections.Generic.List<T> data) 
        {
            if (data == null)
            {
                stream.Write(-1);
                return;
            }
            stream.Write(data.Count);
            for (int i = 0, size = data.Count; i < size; ++i)
            {
                // Each element must implement ISerializable. The cast through object lets the
                // generic T be converted, and an element that does not conform throws
                // InvalidCastException.
                Write((ISerializable) (object) data[i]);
            }
        }
        public void WriteList_Int(System.Collections.Generic.List<int> data)
        {
            if (data == null)
            {
                stream.Write(-1);
                return;        
            }
            stream.Write(data.Count);
            for (int i = 0, size = data.Count; i < size; ++i)
            {
                Write(data[i]);
            }
        }
        public static byte [] WriteToBytes( ISerializable o )
        {
            if( o == null )
            {
                return null;
            }

            // The root object gets no tag byte, which is the shape ReadFromBytes expects.
            MemoryStream ms = new MemoryStream();
            Writer writer = new Writer( ms );
            o.Serialize( writer );
            writer.Close();

            return ms.ToArray();
        }

        /// <summary>
        /// Null only for a null input; a failure while serializing or compressing throws.
        /// </summary>
        public static byte[] WriteToBytes(ISerializable o, bool gzip)
        {
            if (o == null)
            {
                return null;
            }
            if (gzip)
            {
                byte[] source = WriteToBytes(o);
                MemoryStream ms = new MemoryStream();
                Stream s = new GZipOutputStream(ms);
                s.Write(source, 0, source.Length);
                // Closing the gzip stream completes the compressed output, so it must come before
                // ToArray.
                s.Close();
                return ms.ToArray();
            }
            else
            {
                return WriteToBytes(o);
            }
            
        }
    }
}
