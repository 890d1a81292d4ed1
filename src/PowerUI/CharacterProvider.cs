using Nitro;
using InputEvents;
using PowerUI;

namespace PowerUI{
	/// <summary>
	/// A simple provider of dynamic content.
	/// </summary>
	
	public class CharacterProvider{
		
		/// <summary>Minimum character code this provider provides.</summary>
		public int MinimumID;
		/// <summary>Maximum character code this provider provides.</summary>
		public int MaximumID;
		/// <summary>Where the images are stored.</summary>
		public string Path="resources://Characters";
		
		/// <summary>
		/// Creates a new provider for the given range.
		/// </summary>
		/// <param name="minimum">Lowest code this provider handles.</param>
		/// <param name="maximum">Highest code this provider handles.</param>
		
		public CharacterProvider(int minimum,int maximum){
			MinimumID=minimum;
			MaximumID=maximum;
		}
		
		public void Find(DynamicCharacter character){
			
			int charcode=character.Charcode;
			
			// Grab the path:
			string path=GetPath(charcode);
			
			// An override can return null or empty to mean "no image here". Nothing is then loaded
			// and the character is left as it was.
			if(string.IsNullOrEmpty(path)){
				// Stop.
				return;
			}
			
			// Make a new image package:
			ImagePackage package=new ImagePackage(path,string.Empty);
			
			// Link to the file:
			package.ExtraData=character;
			package.Get(ImageReady);
			
		}
		
		/// <summary>
		/// Only successful loads reach the character. ExtraData is the character set in Find, so a
		/// package carrying anything else is ignored.
		/// </summary>
		public void ImageReady(ImagePackage package){
			if(package.Ok){
				// Something new has arrived!
				DynamicCharacter character=package.ExtraData as DynamicCharacter;
				
				if(character!=null){
					character.Found(package);
				}
			}
		}
		
		/// <summary>
		/// Gets the relative path to the requested character if it were in 
		/// this type of provider.
		/// </summary>
		/// <param name="charcode">The character code.</param>
		/// <returns>The path to [resources/]char_folder/charcode.png</returns>
		public virtual string GetPath(int charcode){
			return Path+"/"+charcode.ToString("x2")+".png";
		}
	}
	
}
