/*
 * Holds an image as its encoded bytes in a MemoryStream and decodes a Bitmap from them only when
 * Image is first read, caching the result in _decompressed. The bytes come from a file through
 * LoadFromFile or from a Base64 string. The Base64 setter may swap them for a JPEG re-encoding
 * when the payload is large compared with the raw pixel estimate from RAWImageSize. Each path that
 * replaces the bytes either clears the cached bitmap or keeps it matching, so Image stays in step
 * with the stored data.
 */
using System;
using System.Drawing;
using System.IO;

namespace MiraRa.Geometry
{
    class CompressedImage
    {
        /// <summary>
        /// Encoded image bytes, null until loaded. A GDI+ Bitmap built from a stream reads from it
        /// for its whole lifetime, so this stream is kept alive alongside the cached bitmap.
        /// </summary>
        MemoryStream _stream;
        Image _decompressed;
        System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Png;

        public Image Image
        {
            get
            {
                if (_stream == null)
                {
                    return null;
                }
                if (  _stream.Length == 0)
                {
                    return null;
                }
                if (_decompressed == null)
                {
                    // Rewinds first because the Bitmap constructor reads from the current
                    // position, and after a write the position sits at the end of the stream.
                    _stream.Seek(0, SeekOrigin.Begin);
                    _decompressed = new Bitmap(_stream);
                }
                return _decompressed;
            }
        }

        public void LoadFromFile(string FileName)
        {
            FileStream theStream = File.OpenRead(FileName);
            // Clears the cache so the next Image read decodes the new bytes.
            _decompressed = null;
            _stream = new MemoryStream();
            // SetLength grows the internal buffer to the file size, so the file can be read
            // straight into the array that GetBuffer exposes, with no extra copy.
            _stream.SetLength(theStream.Length);
            theStream.Read(_stream.GetBuffer(), 0, (int)theStream.Length);
            _stream.Flush();
            theStream.Close();

        }

        /// <summary>
        /// The estimated compressed uncompressed image size
        /// </summary>
        /// <returns></returns>
        int RAWImageSize()
        {
            Image I = Image;
            if ( I == null ) { return 0; }

            // Pixel formats not matched below, such as indexed ones, count as one byte per pixel.
            // Example: a 100 x 50 Format32bppArgb image gives 100 * 50 * 4 = 20000.
            int bytesPerPixel = 1;
            if (I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppArgb1555
                || I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppGrayScale
                || I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppRgb555
                || I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppRgb565)
            {
                bytesPerPixel = 2;
            }
            if (I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb )
            {
                bytesPerPixel = 3;
            }
            if (I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb
                || I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb
                || I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb )
            {
                bytesPerPixel = 4;
            }
             if (I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format48bppRgb )
            {
                bytesPerPixel = 6;
                
            }
            if (I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format64bppArgb
                || I.PixelFormat == System.Drawing.Imaging.PixelFormat.Format64bppPArgb )
            {
                bytesPerPixel = 8;
            }

            return I.Width * I.Height * bytesPerPixel;

        }

        public string Base64
        {
            get
            {
                if (_stream == null)
                {
                    return "";
                }
                return Convert.ToBase64String(((MemoryStream)_stream).ToArray());
            }
            set
            {
                _decompressed = null;
                _stream = new MemoryStream((Convert.FromBase64String(value)));
                // JPEG is only tried when the payload is larger than 40% of the raw estimate. An
                // empty payload has length 0 and an estimate of 0, so it is kept as is. Example:
                // 100 x 100 at 4 bytes per pixel estimates 40000, so a 20000-byte payload passes
                // the 16000 threshold, and the JPEG is kept only if it is under 8000 bytes.
                if(_stream.Length > RAWImageSize() * 0.4f)
                {
                    //Should we compress it?
                    Image I = Image;
                    MemoryStream theStream = new MemoryStream();
                    I.Save(theStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    if ( (  theStream.Length < _stream.Length * 0.4f))
                    {
                        _stream = theStream;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the image to FileName as a PNG.
        /// </summary>
        public void FileSave(string FileName)
        {
            // Saves the decoded bitmap in the format field's encoding rather than writing the
            // stored bytes, so the file is always re-encoded.
            Image.Save(FileName, format);
        }

        public CompressedImage Clone()
        {
            CompressedImage theNew = new CompressedImage();
            if (_stream != null)
            {
                // Copies the bytes into a new stream. The clone has no cached bitmap and decodes
                // its own on its first Image read.
                theNew._stream = new MemoryStream(((MemoryStream)_stream).ToArray());
            }
            return theNew;
        }
    
        
        public void RotateFlip(RotateFlipType y)
        {
            // Reading Image here also decodes the bitmap into _decompressed if it was not cached
            // yet.
            if (Image == null)
            {
                return;
            }
            // Rotates the cached bitmap in place, then replaces the stored bytes with its JPEG
            // encoding, so cache and bytes match without decoding again.
            _decompressed.RotateFlip(y);
            _stream = new MemoryStream();
            _decompressed.Save(_stream, System.Drawing.Imaging.ImageFormat.Jpeg);
        }
    }
}
