using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml.Media;

namespace VelreRia.Models;

public partial class AppTile : INotifyPropertyChanged
{
    private ImageSource? _tileBackgroundImage;
    private ImageSource? _tileIconImage;
    private string _name;
    private string _type;
    private string? _tileIcon;
    private string? _originalTileIcon;
    private bool _isSelected;

    public int Id { get; set; }
        
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }
        
        public string Type
        {
            get => _type;
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged(nameof(Type));
                }
            }
        }
        
        /// <summary>
        /// TileSize, TileBackground, Command, DisplayOrder, IsActive, CreatedAt and UpdatedAt are
        /// plain auto-properties, so changing them raises no PropertyChanged.
        /// </summary>
        public string? TileSize { get; set; }
        
        public string? TileBackground { get; set; }
        public ImageSource? TileBackgroundImage
        {
            get => _tileBackgroundImage;
            set
            {
                // ImageSource is compared by reference, so assigning a different instance of the
                // same image still raises the event.
                if (_tileBackgroundImage != value)
                {
                    _tileBackgroundImage = value;
                    OnPropertyChanged(nameof(TileBackgroundImage));
                }
            }
        }
        public ImageSource? TileIconImage
        {
            get => _tileIconImage;
            set
            {
                if (_tileIconImage != value)
                {
                    _tileIconImage = value;
                    OnPropertyChanged(nameof(TileIconImage));
                }
            }
        }
        
        /// <summary>
        /// Tile icon - can be:
        /// - Segoe MDL2 Assets glyph (Unicode character like "\uE7F4")
        /// - File path to an image file (e.g., "C:\Path\To\icon.png")
        /// </summary>
        public string? TileIcon
        {
            get => _tileIcon;
            set
            {
                // The comparison is against the decoded value, so assigning the same entity text
                // again (raw differs from decoded) still counts as a change and re-raises all
                // three events.
                if (_tileIcon != value)
                {
                    // Store original before decoding
                    _originalTileIcon = value ?? string.Empty;
                    // Decode HTML entities (e.g., &#xF5F5; -> actual glyph)
                    var decoded = DecodeHtmlEntities(value ?? string.Empty);
                    // Null input ends up stored as an empty string here, while the raw text, also
                    // null-to-empty, is kept in _originalTileIcon for the editing and database
                    // getters.
                    _tileIcon = decoded;
                    OnPropertyChanged(nameof(TileIcon));
                    // IsGlyphIcon and IsIconImage are computed from TileIcon and have no setters,
                    // so their change must be raised here for bindings to refresh.
                    // TileIconForEditing is not raised here; only its own setter raises it.
                    OnPropertyChanged(nameof(IsGlyphIcon)); // Re-check after setting TileIcon
                    OnPropertyChanged(nameof(IsIconImage)); // Re-check icon image
                }
            }
        }
        
        /// <summary>
        /// Gets the icon value for editing (preserves HTML entities if they were originally entered)
        /// </summary>
        public string TileIconForEditing
        {
            get
            {
                // If original icon contains HTML entities, return it as-is
                if (!string.IsNullOrEmpty(_originalTileIcon) && 
                    (_originalTileIcon.Contains("&#x") || _originalTileIcon.Contains("&#")))
                {
                    return _originalTileIcon;
                }
                // Otherwise, if it's a glyph, convert to HTML entity for easier editing
                if (!string.IsNullOrEmpty(_tileIcon) && _tileIcon.Length == 1)
                {
                    try
                    {
                        int codePoint = char.ConvertToUtf32(_tileIcon, 0);
                        if (codePoint >= 0xE000 && codePoint <= 0xF8FF)
                        {
                            // Uppercase hex without leading zeros; U+E700 gives "&#xE700;".
                            return $"&#x{codePoint:X};";
                        }
                    }
                    catch
                    {
                        // If conversion fails, return as-is
                    }
                }
                // Otherwise return the decoded value as-is
                return _tileIcon ?? string.Empty;
            }
            set
            {
                // Goes through TileIcon so the raw text replaces _originalTileIcon and the decoded
                // form is stored.
                TileIcon = value; // This will decode if it's HTML entities
                OnPropertyChanged(nameof(TileIconForEditing));
            }
        }
        
        /// <summary>
        /// Gets the icon value to save to database, preserving HTML entities if the original was entered as such
        /// </summary>
        public string TileIconForDatabase
        {
            get
            {
                // If original icon contains HTML entities, return it as-is for database storage
                if (!string.IsNullOrEmpty(_originalTileIcon) && 
                    (_originalTileIcon.Contains("&#x") || _originalTileIcon.Contains("&#")))
                {
                    return _originalTileIcon;
                }
                
                // If it's a glyph character, convert to HTML entity for database consistency
                // This allows users to enter icons in either format
                if (!string.IsNullOrEmpty(_tileIcon) && _tileIcon.Length == 1)
                {
                    try
                    {
                        int codePoint = char.ConvertToUtf32(_tileIcon, 0);
                        if (codePoint >= 0xE000 && codePoint <= 0xF8FF)
                        {
                            // Return as HTML entity for database storage
                            return $"&#x{codePoint:X};";
                        }
                    }
                    catch
                    {
                        // If conversion fails, return as-is
                    }
                }
                
                // Otherwise return the decoded value
                return _tileIcon ?? string.Empty;
            }
        }
        
        /// <summary>
        /// Initialize OriginalTileIcon from TileIcon if it wasn't loaded from database
        /// Call this after loading a tile to ensure HTML entities are preserved when saving
        /// </summary>
        public void InitializeOriginalTileIcon()
        {
            // If OriginalTileIcon is empty but TileIcon is set, initialize OriginalTileIcon
            if (string.IsNullOrEmpty(_originalTileIcon) && !string.IsNullOrEmpty(_tileIcon))
            {
                // If the decoded icon is already a glyph, we need to determine the original format
                // Since we can't know if it was an HTML entity, we'll assume it should be saved as HTML entity for consistency
                if (_tileIcon.Length == 1)
                {
                    try
                    {
                        int codePoint = char.ConvertToUtf32(_tileIcon, 0);
                        if (codePoint >= 0xE000 && codePoint <= 0xF8FF)
                        {
                            // It's a valid icon font glyph, convert to HTML entity format for storage
                            _originalTileIcon = $"&#x{codePoint:X};";
                            // Trigger property change to update IsGlyphIcon and the editing value
                            OnPropertyChanged(nameof(IsGlyphIcon));
                            OnPropertyChanged(nameof(TileIconForEditing));
                            return;
                        }
                    }
                    catch
                    {
                        // If conversion fails, use as-is
                    }
                }
                // Otherwise, use the decoded value
                _originalTileIcon = _tileIcon;
            }
        }
        
        /// <summary>
        /// Decodes HTML numeric character references (e.g., &#xF5F5; or &#62933;) to actual characters.
        /// This ensures icons stored as HTML entities are displayed correctly.
        /// </summary>
        private string DecodeHtmlEntities(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;
            
            try
            {
                // Pattern matches: &#x[hex];? or &#[decimal];? (semicolon may be missing)
                // Examples: &#xF5F5;, &#xF5F5, &#62933;, &#62933
                var hexPattern = @"&#x([0-9A-Fa-f]+);?";
                // This needs a digit right after "&#", so it never matches the "&#x" forms left
                // for the hex pass.
                var decPattern = @"&#([0-9]+);?";
                
                // First, decode hex entities (most common for Segoe MDL2 Assets)
                var result = System.Text.RegularExpressions.Regex.Replace(input, hexPattern, match =>
                {
                    try
                    {
                        var hexValue = match.Groups[1].Value;
                        if (int.TryParse(hexValue, System.Globalization.NumberStyles.HexNumber, 
                            System.Globalization.CultureInfo.InvariantCulture, out int codePoint))
                        {
                            // Validate code point is in valid Unicode range
                            if (codePoint >= 0 && codePoint <= 0x10FFFF)
                            {
                                return char.ConvertFromUtf32(codePoint);
                            }
                        }
                    }
                    catch
                    {
                        // If conversion fails, return original match
                    }
                    return match.Value; // Return original if decoding fails
                });
                
                // Then, decode decimal entities
                result = System.Text.RegularExpressions.Regex.Replace(result, decPattern, match =>
                {
                    try
                    {
                        var decValue = match.Groups[1].Value;
                        if (int.TryParse(decValue, System.Globalization.NumberStyles.Integer, 
                            System.Globalization.CultureInfo.InvariantCulture, out int codePoint))
                        {
                            // Validate code point is in valid Unicode range
                            if (codePoint >= 0 && codePoint <= 0x10FFFF)
                            {
                                return char.ConvertFromUtf32(codePoint);
                            }
                        }
                    }
                    catch
                    {
                        // If conversion fails, return original match
                    }
                    return match.Value; // Return original if decoding fails
                });
                
                return result;
            }
            catch
            {
                // If decoding fails, return original string
                return input;
            }
        }
        
        /// <summary>
        /// Gets whether the icon is a glyph from the Segoe MDL2 Assets font.
        /// Glyphs are Unicode characters (Private Use Area: U+E000 to U+F8FF).
        /// Returns false if the icon is an image file path.
        /// </summary>
        public bool IsGlyphIcon
        {
            get
            {
                // IsIconImage is checked first, so an image path is never reported as a glyph.
                if (string.IsNullOrEmpty(TileIcon))
                    return false;
                
                // If it's an image file, it's not a glyph
                if (IsIconImage)
                    return false;
                
                // Check if it's a single character (glyphs are stored as single Unicode characters)
                if (TileIcon.Length == 1)
                {
                    try
                    {
                        // Get Unicode code point (handles surrogate pairs)
                        int codePoint = char.ConvertToUtf32(TileIcon, 0);
                        
                        // Segoe MDL2 Assets uses Private Use Area (PUA)
                        // PUA range: U+E000 to U+F8FF
                        if (codePoint >= 0xE000 && codePoint <= 0xF8FF)
                        {
                            return true;
                        }
                    }
                    catch
                    {
                        // If conversion fails, not a valid glyph
                    }
                }
                
                // Also check if it was originally entered as an HTML entity (e.g., &#xF5F5;)
                // If OriginalTileIcon contains an HTML entity and TileIcon is a single character,
                // it's likely a glyph that was decoded
                if (!string.IsNullOrEmpty(_originalTileIcon))
                {
                    // Check if original was an HTML entity format
                    if (_originalTileIcon.Contains("&#x") || _originalTileIcon.Contains("&#"))
                    {
                        // If original was HTML entity and TileIcon is a single character, it's a glyph
                        if (TileIcon.Length == 1)
                        {
                            try
                            {
                                int codePoint = char.ConvertToUtf32(TileIcon, 0);
                                if (codePoint >= 0xE000 && codePoint <= 0xF8FF)
                                {
                                    return true;
                                }
                            }
                            catch
                            {
                                // If conversion fails, continue with normal check
                            }
                        }
                    }
                }
                
                return false;
            }
        }
        
        /// <summary>
        /// Gets whether the icon is an image file path
        /// </summary>
        public bool IsIconImage
        {
            get
            {
                if (string.IsNullOrEmpty(TileIcon))
                    return false;
                
                // Decided by file extension alone, case-insensitively; the file is not checked for
                // existence. "C:\a\ICON.PNG" counts as an image.
                var imageExtensions = new[] { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".webp" };
                return imageExtensions.Any(ext => TileIcon.EndsWith(ext, StringComparison.OrdinalIgnoreCase));
            }
        }
        
        public string? Command { get; set; }
        
        public int DisplayOrder { get; set; }
        
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }
        
        public bool IsActive { get; set; } = true;
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        
        public event PropertyChangedEventHandler? PropertyChanged;
        
        /// <summary>
        /// The callers above pass explicit nameof values. CallerMemberName fills in the name only
        /// when the argument is omitted.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
}
