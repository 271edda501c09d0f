// Stand-in for EasyAR, the image-tracking library: image targets that a tracker loads, and the
// device camera. The camera is the host: it shows the tracker an image file (See), and the tracker
// compares its bytes with each loaded target's image to raise TargetFound and TargetLost. Nothing is
// rendered. A stand-in written from the app's callers, not the library's code.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EasyAR
{
	/// <summary>Where a target's image path is rooted.</summary>
	public enum StorageType
	{
		App,      // relative to Application.persistentDataPath
		Assets,   // relative to the app's assets (taken as given)
		Absolute, // a full path
	}

	/// <summary>Any trackable target.</summary>
	public class TargetAbstractBehaviour : MonoBehaviour
	{
	}

	/// <summary>The target data that the behaviour stands for: a unique Id and the name given at setup.</summary>
	public class ImageTarget
	{
		static int lastId;

		internal readonly ImageTargetBaseBehaviour Owner;

		internal ImageTarget(ImageTargetBaseBehaviour owner)
		{
			Owner = owner;
			Id = ++lastId;
		}

		public int Id { get; }

		public string Name
		{
			get { return Owner.TargetName; }
		}

		/// <summary>The full path of the target's image file, or null before SetupWithImage.</summary>
		public string ImagePath
		{
			get { return Owner.ImagePath; }
		}
	}

	/// <summary>
	/// A target made from an image file. Bind picks its tracker, SetupWithImage its image; Start loads
	/// it into the tracker and OnDestroy unloads it.
	/// </summary>
	public class ImageTargetBaseBehaviour : TargetAbstractBehaviour
	{
		[field: NonSerialized] public event Action<TargetAbstractBehaviour> TargetFound;
		[field: NonSerialized] public event Action<TargetAbstractBehaviour> TargetLost;
		[field: NonSerialized] public event Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> TargetLoad;
		[field: NonSerialized] public event Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> TargetUnload;

		ImageTrackerBaseBehaviour boundTracker;
		string imagePath;
		StorageType storageType;
		string targetName;
		[NonSerialized] ImageTarget target;
		[NonSerialized] ImageTrackerBaseBehaviour loadedInto;

		internal string TargetName
		{
			get { return targetName; }
		}

		/// <summary>The full path of the image file, or null before SetupWithImage.</summary>
		internal string ImagePath
		{
			get
			{
				if (string.IsNullOrEmpty(imagePath))
					return null;
				if (storageType == StorageType.App)
					return Path.Combine(Application.persistentDataPath ?? string.Empty, imagePath);
				return imagePath;
			}
		}

		/// <summary>This behaviour's target. Each behaviour, copies included, has its own Id.</summary>
		public ImageTarget Target
		{
			get
			{
				// A copy made by Instantiate may carry the original's object: it gets its own.
				if (target == null || !ReferenceEquals(target.Owner, this))
					target = new ImageTarget(this);
				return target;
			}
		}

		/// <summary>Chooses the tracker that Start loads this target into.</summary>
		public bool Bind(ImageTrackerBaseBehaviour tracker)
		{
			if (tracker == null)
				return false;
			boundTracker = tracker;
			return true;
		}

		/// <summary>Keeps the image path and the target's name.</summary>
		public bool SetupWithImage(string path, StorageType storage, string name)
		{
			if (string.IsNullOrEmpty(path))
				return false;
			imagePath = path;
			storageType = storage;
			targetName = name;
			return true;
		}

		protected virtual void Awake()
		{
		}

		/// <summary>Loads the target into its bound tracker when it has an image.</summary>
		protected virtual void Start()
		{
			if (boundTracker != null && ImagePath != null && !boundTracker.HasLoaded(this))
				boundTracker.Load(this);
		}

		/// <summary>Unloads the target from its tracker.</summary>
		protected virtual void OnDestroy()
		{
			if (!ReferenceEquals(loadedInto, null) && loadedInto.HasLoaded(this))
				loadedInto.Unload(this);
		}

		internal void SetLoadedInto(ImageTrackerBaseBehaviour tracker)
		{
			loadedInto = tracker;
		}

		internal void RaiseLoad(ImageTrackerBaseBehaviour tracker, bool status)
		{
			Raise(TargetLoad, tracker, status);
		}

		internal void RaiseUnload(ImageTrackerBaseBehaviour tracker, bool status)
		{
			Raise(TargetUnload, tracker, status);
		}

		internal void RaiseFound()
		{
			Raise(TargetFound);
		}

		internal void RaiseLost()
		{
			Raise(TargetLost);
		}

		// A handler's exception is logged and the others go on, as the device's callbacks do in Unity.
		void Raise(Action<TargetAbstractBehaviour> handlers)
		{
			if (handlers == null)
				return;
			foreach (Action<TargetAbstractBehaviour> handler in handlers.GetInvocationList())
			{
				try
				{
					handler(this);
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			}
		}

		void Raise(Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> handlers,
			ImageTrackerBaseBehaviour tracker, bool status)
		{
			if (handlers == null)
				return;
			foreach (Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> handler in handlers.GetInvocationList())
			{
				try
				{
					handler(this, tracker, status);
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			}
		}
	}

	public class ImageTargetBehaviour : ImageTargetBaseBehaviour
	{
	}

	/// <summary>
	/// The tracker: holds the loaded targets and, as the device camera, matches what it is shown
	/// against their images.
	/// </summary>
	public class ImageTrackerBaseBehaviour : MonoBehaviour
	{
		// Each tracker has its own sets, copies included.
		[NonSerialized] List<ImageTargetBaseBehaviour> loadedList;
		[NonSerialized] HashSet<ImageTargetBaseBehaviour> matchedSet;
		[NonSerialized] ImageTrackerBaseBehaviour setsOwner;

		List<ImageTargetBaseBehaviour> loaded
		{
			get { OwnSets(); return loadedList; }
		}

		HashSet<ImageTargetBaseBehaviour> matched
		{
			get { OwnSets(); return matchedSet; }
		}

		void OwnSets()
		{
			if (loadedList == null || !ReferenceEquals(setsOwner, this))
			{
				loadedList = new List<ImageTargetBaseBehaviour>();
				matchedSet = new HashSet<ImageTargetBaseBehaviour>();
				setsOwner = this;
			}
		}

		/// <summary>The targets loaded now, in load order (a copy).</summary>
		public List<ImageTargetBaseBehaviour> LoadedTargetBehaviours
		{
			get { return new List<ImageTargetBaseBehaviour>(loaded); }
		}

		internal bool HasLoaded(ImageTargetBaseBehaviour target)
		{
			return loaded.Contains(target);
		}

		internal void Load(ImageTargetBaseBehaviour target)
		{
			bool status = File.Exists(target.ImagePath);
			if (status && !loaded.Contains(target))
			{
				loaded.Add(target);
				target.SetLoadedInto(this);
			}
			target.RaiseLoad(this, status);
		}

		internal void Unload(ImageTargetBaseBehaviour target)
		{
			// A target that goes while seen is dropped without TargetLost: its object is gone.
			matched.Remove(target);
			bool status = loaded.Remove(target);
			target.SetLoadedInto(null);
			target.RaiseUnload(this, status);
		}

		[NonSerialized] byte[] seen;

		/// <summary>
		/// The camera: what it sees from now on, as an image file (null or "none": nothing). Each frame's
		/// Update finds the targets whose image has the same bytes and loses those that matched before and
		/// no longer do.
		/// </summary>
		public void See(string imageFile)
		{
			seen = null;
			if (!string.IsNullOrEmpty(imageFile) && imageFile != "none")
			{
				if (File.Exists(imageFile))
					seen = File.ReadAllBytes(imageFile);
				else
					Debug.Log("Camera: no such image " + imageFile);
			}
		}

		void Update()
		{
			List<ImageTargetBaseBehaviour> targets = new List<ImageTargetBaseBehaviour>(loaded);
			List<ImageTargetBaseBehaviour> found = new List<ImageTargetBaseBehaviour>();
			List<ImageTargetBaseBehaviour> lost = new List<ImageTargetBaseBehaviour>();
			foreach (ImageTargetBaseBehaviour target in targets)
			{
				bool matches = seen != null && SameBytes(seen, target.ImagePath);
				if (matches && !matched.Contains(target))
					found.Add(target);
				else if (!matches && matched.Contains(target))
					lost.Add(target);
			}

			// Losses first, as a device that turns from one image to another loses the old one first.
			foreach (ImageTargetBaseBehaviour target in lost)
			{
				matched.Remove(target);
				target.RaiseLost();
			}
			foreach (ImageTargetBaseBehaviour target in found)
			{
				// A handler may have unloaded it meanwhile.
				if (!loaded.Contains(target))
					continue;
				matched.Add(target);
				target.RaiseFound();
			}
		}

		static bool SameBytes(byte[] seen, string imagePath)
		{
			if (imagePath == null || !File.Exists(imagePath))
				return false;
			byte[] image = File.ReadAllBytes(imagePath);
			return ((ReadOnlySpan<byte>)seen).SequenceEqual(image);
		}
	}

	public class ImageTrackerBehaviour : ImageTrackerBaseBehaviour
	{
	}
}
