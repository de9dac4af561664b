/*
 * Turns replay XML text into a Replay object that holds a client version string and a list of
 * ReplayStep entries. CreateFromString builds one shared XmlSerializer on its first call and
 * reuses it afterwards. It reads the text through a lenient XmlReader and casts the deserialized
 * result to Replay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class Replay {
    public string ClientVersion { get; set; }

    /// <summary>
    /// XmlElement makes each step a repeated sibling element rather than an item inside a wrapping
    /// list element.
    /// </summary>
    [XmlElement]
    public List<ReplayStep>
            ReplayStep { get; set; }

    static XmlSerializer _serializer = null;

    public Replay() {
    }

    public static Replay CreateFromString(string txt) {
      if (_serializer == null)
        _serializer = new XmlSerializer(typeof(Replay));

      var settings = new XmlReaderSettings();
      // With character checking off, characters that are invalid in XML do not stop the read; DTDs
      // are ignored and no validation is done.
      settings.CheckCharacters = false;
      settings.ConformanceLevel = ConformanceLevel.Auto;
      settings.DtdProcessing = DtdProcessing.Ignore;
      settings.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.None;
      settings.ValidationType = ValidationType.None;

      var reader = XmlReader.Create(new StringReader(txt), settings);

      return (Replay)_serializer.Deserialize(reader);
    }

  }
}
