/*
 * Classes for XmlSerializer that map a deployment manifest: a DeploymentManifest root with product
 * name, version and deployment attributes, holding an AdditionalPackages element with repeated
 * AdditionalPackage entries. All version parts are kept as strings, so any numeric comparison
 * needs parsing by the caller.
 */
namespace NexoImporterFakturXML
{
	using System.Collections.Generic;
	using System.Xml.Serialization;

	/// <summary>
	/// XmlRoot applies only when this type is the document root; nested inside a parent, the
	/// parent's XmlElement name is used.
	/// </summary>
	[XmlRoot(ElementName="AdditionalPackage")]
	public class AdditionalPackage {
		[XmlAttribute(AttributeName="Name")]
		public string Name { get; set; }
	
		[XmlAttribute(AttributeName="VersionMajor")]
		public string VersionMajor { get; set; }
	
		[XmlAttribute(AttributeName="VersionMinor")]
		public string VersionMinor { get; set; }
	
		[XmlAttribute(AttributeName="VersionBuild")]
		public string VersionBuild { get; set; }
	
		[XmlAttribute(AttributeName="VersionRevision")]
		public string VersionRevision { get; set; }
	}
	
	[XmlRoot(ElementName="AdditionalPackages")]
	public class AdditionalPackages {
		/// <summary>
		/// XmlElement on a list maps each repeated AdditionalPackage child straight to an item,
		/// with no extra wrapper element in between.
		/// </summary>
		[XmlElement(ElementName="AdditionalPackage")]
		public List<AdditionalPackage> AdditionalPackage { get; set; }
	}
	
	/// <summary>
	/// The class name differs from the XML root; XmlRoot binds it to the DeploymentManifest
	/// element.
	/// </summary>
	[XmlRoot(ElementName="DeploymentManifest")]
	public class DeploymentManifestXML {
		[XmlElement(ElementName="AdditionalPackages")]
		public AdditionalPackages AdditionalPackages { get; set; }
	
		[XmlAttribute(AttributeName="ProductName")]
		public string ProductName { get; set; }
	
		[XmlAttribute(AttributeName="ProductVersionMajor")]
		public string ProductVersionMajor { get; set; }
	
		[XmlAttribute(AttributeName="ProductVersionMinor")]
		public string ProductVersionMinor { get; set; }
	
		[XmlAttribute(AttributeName="ProductVersionBuild")]
		public string ProductVersionBuild { get; set; }
	
		[XmlAttribute(AttributeName="ProductVersionRevision")]
		public string ProductVersionRevision { get; set; }
	
		[XmlAttribute(AttributeName="DeploymentName")]
		public string DeploymentName { get; set; }
	}
}
