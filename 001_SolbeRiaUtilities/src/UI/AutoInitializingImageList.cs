using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;

using SolbeRia.Utilities.Resources;
using SolbeRia.Utilities.Win32;

namespace SolbeRia.Utilities.UI
{
    /// <summary>
    /// Provides a warper around an ImageList instance that automatically populates
    /// the list with images taken from a ResourceManager at construction time.
    /// </summary>
    public class AutoInitializingImageList
    {
#region Enumerations

        /// <summary>
        /// Enumerates the valid image overlay values for use by the image modifiers in this class.
        /// </summary>
        public enum ImageOverlay
        {
            None = 0,
            Error = 1,
            Warning = 2,
            Valid = 3,
            Lock = 4,
            Key = 5
        };

        /// <summary>
        /// Enumerates the valid image operations for use by the image modifiers in this class.
        /// </summary>
        public enum ImageOperation
        {
            None = 0,
            Bleach = 1
        };

#endregion

#region Instance Data

        private int _origImageCount;

        private ImageList _imageList = new ImageList();

#endregion

#region Public Constructors

        /// <summary>
        /// Constructs a new AutoInitializingImageList object using the set of resource strings
        /// supplied.
        /// </summary>
        /// <param name="imageNames">An array containing string names for each of the images to be added to the collection.</param>
        /// <param name="resourceManager">The ResourceManager instance to use for acquiring the icons/images.</param>
        public AutoInitializingImageList(string[] imageNames, ResourceManager resourceManager)
        {
            bool first = false;

            foreach (string imageName in imageNames)
            {
                Bitmap bitmap = resourceManager.GetObject(imageName) as Bitmap;
                if (bitmap != null)
                {
                    if (!first)
                    {
                        // Set the colors and image size property once.
                        first = true;

                        switch (bitmap.PixelFormat)
                        {
                            case PixelFormat.Format24bppRgb:
                                _imageList.ColorDepth = ColorDepth.Depth24Bit;
                                break;

                            case PixelFormat.Format32bppArgb:
                                _imageList.ColorDepth = ColorDepth.Depth32Bit;
                                break;

                            case PixelFormat.Format16bppRgb555:
                                _imageList.ColorDepth = ColorDepth.Depth16Bit;
                                break;

                            case PixelFormat.Format8bppIndexed:
                                _imageList.ColorDepth = ColorDepth.Depth8Bit;
                                break;

                            case PixelFormat.Format4bppIndexed:
                                _imageList.ColorDepth = ColorDepth.Depth4Bit;
                                break;

                            default:
                                throw new Exception("Image has an unsupported PixelFormat.");
                        }
                        _imageList.ImageSize = bitmap.Size;
                    }
                    
                    // Add the image to the ImageList.
                    _imageList.Images.Add(imageName, bitmap);
                }
            }

            // Store the number of images in the ImageList currently, before any modifiers are applied.
            _origImageCount = _imageList.Images.Count;
        }

        /// <summary>
        /// Constructs a new AutoInitializingImageList object using the set of resource strings
        /// supplied.
        /// </summary>
        /// <param name="imageNames">An array containing string names for each of the images to be added to the collection.</param>
        /// <param name="transparentColor">The Color value to use for making a image transparent when drawn on this image list.</param>
        /// <param name="resourceManager">The ResourceManager instance to use for acquiring the icons/images.</param>
        public AutoInitializingImageList(string[] imageNames, Color transparentColor, ResourceManager resourceManager) :
            this(imageNames, resourceManager)
        {
            _imageList.TransparentColor = transparentColor;
        }

#endregion

#region Public Properties

        /// <summary>
        /// A reference to the real ImageList instance where the images are stored.
        /// </summary>
        public ImageList List
        {
            get { return _imageList; }
        }

#endregion

#region Public Methods

        /// <summary>
        /// This function creates a new image for each image in the image list, using either one
        /// or both operations on the original image.  The image operations supported are:
        ///                 1) Adding a small overlay graphic to one or more corners, or
        ///                 2) Modifying the source image to turn it white (for a disable state).
        /// </summary>
        /// <param name="topLeftOverlay">Type of overlay to be present in the upper left corner of the image.</param>
        /// <param name="topRightOverlay">Type of overlay to be present in the upper right corner of the image.</param>
        /// <param name="bottomLeftOverlay">Type of overlay to be present in the lower left corner of the image.</param>
        /// <param name="bottomRightOverlay">Type of overlay to be present in the lower right corner of the image.</param>
        /// <param name="imageNamePostfix">A string that will be appended to the origial image name to yield a modified
        /// image name.</param>
        /// <returns>The number of images that were in the image list when this method was called.</returns>
        public int ApplyImageModification(ImageOperation operation, ImageOverlay topLeftOverlay,
                                          ImageOverlay topRightOverlay, ImageOverlay bottomLeftOverlay,
                                          ImageOverlay bottomRightOverlay, string imageNamePostfix)
        {
            int origImageCount = _imageList.Images.Count;
            int padding = 0;

            // Obtain bitmaps for the selected overlays.
            Bitmap topLeftOverlayImage = GetOverlayImage(topLeftOverlay);
            Bitmap topRightOverlayImage = GetOverlayImage(topRightOverlay);
            Bitmap bottomLeftOverlayImage = GetOverlayImage(bottomLeftOverlay);
            Bitmap bottomRightOverlayImage = GetOverlayImage(bottomRightOverlay);

            // Ensure these overlays know the magenta is a transparency color.
            if (topLeftOverlayImage != null)
            {
                topLeftOverlayImage.MakeTransparent(Color.Magenta);
            }

            if (topRightOverlayImage != null)
            {
                topRightOverlayImage.MakeTransparent(Color.Magenta);
            }

            if (bottomLeftOverlayImage != null)
            {
                bottomLeftOverlayImage.MakeTransparent(Color.Magenta);
            }

            if (bottomRightOverlayImage != null)
            {
                bottomRightOverlayImage.MakeTransparent(Color.Magenta);
            }

            // Start adding modified images to the list.
            for (int i = 0; i < _origImageCount; i++)
            {
                System.Drawing.Image image = _imageList.Images[i];
                bool createdImage = topLeftOverlayImage != null || topRightOverlayImage != null ||
                                    bottomLeftOverlayImage != null || bottomRightOverlayImage != null;

                // Apply all selected overlays first...
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    if (topLeftOverlayImage != null)
                    {
                        // Draw the upper left overlay
                        graphics.DrawImageUnscaled(topLeftOverlayImage, padding, padding);
                    }

                    if (topRightOverlayImage != null)
                    {
                        // Draw the upper right overlay
                        graphics.DrawImageUnscaled(topRightOverlayImage,
                                                   Math.Max(0, image.Width - topRightOverlayImage.Width - padding),
                                                   padding);
                    }

                    if (bottomLeftOverlayImage != null)
                    {
                        // Draw the lower left overlay
                        graphics.DrawImageUnscaled(bottomLeftOverlayImage, padding,
                                                   Math.Max(0, image.Height - bottomLeftOverlayImage.Height - padding));
                    }

                    if (bottomRightOverlayImage != null)
                    {
                        // Draw the lower right overlay
                        graphics.DrawImageUnscaled(bottomRightOverlayImage,
                                                   Math.Max(0, image.Width - bottomRightOverlayImage.Width - padding),
                                                   Math.Max(0, image.Height - bottomRightOverlayImage.Height - padding));
                    }
                }

                if (operation != ImageOperation.None)
                {
                    Bitmap copiedImage = new Bitmap(image);

                    // Now, modify the image itself per the operation requested...
                    switch (operation)
                    {
                        case ImageOperation.Bleach:
                            {
                                double exponent = 0.6;
                                double divisor = 2.5;

                                for (int x = 0; x < image.Width; x++)
                                {
                                    for (int y = 0; y < image.Height; y++)
                                    {
                                        Color pixel = copiedImage.GetPixel(x, y);
                                        if (pixel.A == 255)
                                        {
                                            // Don't allow zero percent.  Don't ask me why but sometimes the math
                                            // works out that you end up with a black color for a pixel instead
                                            // of white.  This algoritm was set by the UI team, so I can't explain
                                            // it's logic, I jsut translated it into language the computer is happy with.
                                            double redPercent = Math.Max(0.01, ((double)pixel.R) / 255.0);
                                            double greenPercent = Math.Max(0.01, ((double)pixel.G) / 255.0);
                                            double bluePercent = Math.Max(0.01, ((double)pixel.B) / 255.0);
                                            double allColorPercent = (redPercent + greenPercent + bluePercent) / 3.0;

                                            redPercent += (allColorPercent - redPercent) / divisor;
                                            greenPercent += (allColorPercent - greenPercent) / divisor;
                                            bluePercent += (allColorPercent - bluePercent) / divisor;

                                            redPercent = Math.Pow(redPercent, exponent / (1.0 / Math.Pow(redPercent, 0.4)));
                                            greenPercent = Math.Pow(greenPercent, exponent / (1.0 / Math.Pow(greenPercent, 0.4)));
                                            bluePercent = Math.Pow(bluePercent, exponent / (1.0 / Math.Pow(bluePercent, 0.4)));

                                            copiedImage.SetPixel(x, y, Color.FromArgb(
                                                (int)(redPercent * 255.0),
                                                (int)(greenPercent * 255.0),
                                                (int)(bluePercent * 255.0)));
                                        }
                                    }
                                }
                            }
                            break;
                    }

                    // The original image with overlay has been superseded by the operation image,
                    // assign the copy image (which has the op applied) to the original image variable.
                    image.Dispose();
                    image = copiedImage;

                    createdImage = true;
                }

                if (createdImage)
                {
                    // Add a new version of this image to the modified image list.
                    _imageList.Images.Add(_imageList.Images.Keys[i] + imageNamePostfix, image);
                }
                image.Dispose();
            }

            return origImageCount;
        }

        /// <summary>
        /// Returns an Image instances that represents the overlay requested by the ImageOverlay enum argument.
        /// This function retrieves the image from the store that the main Assembly Resource Manager uses to store
        /// it's resources composited into that Assembly.
        /// 
        /// You can also call Res.GetImage() with the same argument(s) to retrieve these images.
        /// </summary>
        /// <param name="overlay">The overlay to retrieve.</param>
        /// <returns>The Bitmap instance for the image, or null if the image could not be obtained.</returns>
        private Bitmap GetOverlayImage(ImageOverlay overlay)
        {
            switch (overlay)
            {
                case ImageOverlay.Error:
                    return Res.GetImage("overlay_error");

                case ImageOverlay.Warning:
                    return Res.GetImage("overlay_warning");

                case ImageOverlay.Valid:
                    return Res.GetImage("overlay_valid");

                case ImageOverlay.Lock:
                    return Res.GetImage("overlay_lock");

                case ImageOverlay.Key:
                    return Res.GetImage("overlay_key");

                default:
                    break;
            }

            return null;
        }
#endregion
    }
}
