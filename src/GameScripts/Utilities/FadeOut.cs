/*
 * Fades the alpha of a renderer's material, a UI image or a Spine skeleton over a set duration, as
 * an Action driven by per-frame Update calls. A constructor or SetTarget picks the object to fade.
 * Start re-reads its current alpha and begins the fade. Update adds elapsed time, lowers alpha
 * linearly and marks the action finished once the whole duration has passed. Pause, Resume and
 * Stop gate progress through the started flag, and Reset clears the object and progress so the
 * instance can be reused.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

namespace GameScripts.Utilities
{
	public class FadeOut : Action
	{
		float duration = 1f;
		float startingAlpha = 1f;
		bool fadeStarted = false;

		private bool finished = false;
		private float timeSinceStart  = 0; //The life time of this fadeOut

		private float target = 0; //How much you want to fade (between 0-1)

		//fade out targets to flip renders on fly
		Renderer renderer;
		UnityEngine.UI.Image image;
		Skeleton skeleton;
		private Color tempColor =  new Color(1f,1f,1f,1f);


		public FadeOut()
		{
		}
		public FadeOut (Renderer renderer, float duration){
			this.renderer = renderer;
			this.duration = duration;
			this.startingAlpha = renderer.material.color.a;
			tempColor = CopyColor (renderer.material.color, tempColor);
		}

		public FadeOut(UnityEngine.UI.Image image, float duration)
		{
			this.image = image;
			this.duration = duration;
			this.startingAlpha = image.color.a;
			tempColor = CopyColor (image.material.color, tempColor);
		}

		public FadeOut(UnityEngine.UI.Image image, float duration, float target) : this(image,duration)
		{
			this.target = target;
		}

		public FadeOut(Renderer renderer, float duration, float target):this(renderer,duration){
			this.target = target;
		}

		public void SetTarget(UnityEngine.UI.Image image)
		{
			this.image = image;
			this.startingAlpha = image.color.a;
			CopyColor (image.material.color, tempColor);
		}
			
		public void SetTarget(UnityEngine.Renderer renderer)
		{
			this.renderer = renderer;
			this.startingAlpha = renderer.material.color.a;
			CopyColor (renderer.material.color, tempColor);
		}

		public void SetTarget(SkeletonAnimation skeletonAnimation){
			this.skeleton = skeletonAnimation.skeleton;
			this.startingAlpha = skeleton.GetColor().a;
			CopyColor (skeleton.GetColor (), tempColor);
		}

		public void SetDuration(float duration)
		{
			this.duration = duration;
		}

		/// <summary>
		/// Color is a struct, so dest arrives as a copy and the copied color reaches the caller
		/// only through the return value.
		/// </summary>
		public static Color CopyColor(Color source, Color dest){
			dest.r = source.r;
			dest.g = source.g;
			dest.b = source.b;
			dest.a = source.a;
			return dest;
		}

		public void SetTargetValue(float target){
				this.target = target;
		}

		public void SetAlpha(Material material, float alpha)
		{
			var renderColor = material.color;
			renderColor.a = alpha;
			material.color = renderColor;
		}

		public void SetAlpha(UnityEngine.UI.Image image, float alpha)
		{
			var imageColor = image.color;
			imageColor.a = alpha;
			image.color = imageColor;
		}

		public void SetAlpha(Skeleton skeleton, float alpha)
		{
			var skeletonC = skeleton.GetColor();
			skeletonC.a = alpha;
			skeleton.SetColor (skeletonC);
		}


		public override void Update(float dt)
		{
			if(fadeStarted && !finished)
			{
				timeSinceStart += dt;

				var percentageOfFade = timeSinceStart / duration;

				// The fade fraction is capped at 1 - target, so alpha bottoms out at startingAlpha
				// * target; e.g. start alpha 1, duration 2, target 0.3: at t=1 the fraction is 0.5
				// and alpha 0.5, and from t=1.4 on the fraction stays 0.7 and alpha stays 0.3.
				if(percentageOfFade >= 1 - target){
					percentageOfFade = 1 - target;
				}

				var alpha = startingAlpha - startingAlpha * percentageOfFade;

				// One object is faded per update, checked in the order renderer, image, then
				// skeleton.
				if(renderer != null)
				{
					SetAlpha(renderer.material, alpha);
				}
				else if(image != null)
				{
					SetAlpha(image, alpha);
				}
				else
				{
					SetAlpha(skeleton, alpha);
				}

				// Finishing waits for the full duration even when the cap was reached earlier, so
				// with a non-zero target the alpha holds at its floor until then.
				if (timeSinceStart >= duration)
				{
					finished = true;
				}
			}
		}

		//Start: Select the new alpha
		public override void Start(){
			// Re-reading here makes the fade start from the object's alpha at Start time rather
			// than the value captured by the constructor or SetTarget; note that image is checked
			// before renderer here, the reverse of Update.
			if(image != null)
			{
				startingAlpha = image.color.a;
			}
			else if(renderer != null)
			{
				startingAlpha = renderer.material.color.a;
			}
			else if (skeleton != null)
			{
				startingAlpha = skeleton.GetColor().a;
			}

			fadeStarted = true;
		}

		//Pause
		public override void Pause(){
			// Clearing the flag halts Update without touching elapsed time or finished.
			fadeStarted = false;
		}

		//Resume
		public override void Resume(){
			// Resuming keeps the starting alpha and the elapsed time, so the fade goes on where it
			// paused.
			fadeStarted = true;
		}

		public override void Stop(){
			// Setting finished lets a containing Sequence see this action as done; Pause then
			// stops further updates.
			finished = true;
			Pause();
		}

		public override bool IsFinished(){
			return finished;
		}

		/// <summary>
		/// Clears progress and the object faded, so a pooled instance can fade another one; the
		/// target value and alpha are kept.
		/// </summary>
		public override void Reset(){
			fadeStarted = false;
			renderer = null;
			image = null;
			skeleton = null;

			timeSinceStart = 0;
			finished = false;
		}
	}
}
