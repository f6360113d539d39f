// Stand-in for the Unity engine's Camera: viewport rect, perspective or orthographic projection along +Z, and the scene's cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public int cullingMask = -1;

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }

        // The enabled cameras on active objects, in creation order.
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (GameObject go in GameObject.s_all)
                {
                    foreach (Component c in go.m_components)
                    {
                        if (c is Camera && ((Camera)c).enabled && go.activeInHierarchy)
                        {
                            list.Add((Camera)c);
                        }
                    }
                }
                return list.ToArray();
            }
        }

        public static Camera main
        {
            get
            {
                foreach (Camera cam in allCameras)
                {
                    if (cam.gameObject.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        // Half the width and height of the view at the given depth, in world units.
        private Vector2 HalfSize(float depth)
        {
            Rect pixels = pixelRect;
            float half = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector2(half * pixels.width / pixels.height, half);
        }

        // Pixels within pixelRect; z is the depth along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfSize(local.z);
            Rect pixels = pixelRect;
            return new Vector3(pixels.x + (local.x / half.x + 1f) * 0.5f * pixels.width, pixels.y + (local.y / half.y + 1f) * 0.5f * pixels.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            Vector2 half = HalfSize(position.z);
            Vector3 local = new Vector3(((position.x - pixels.x) / pixels.width * 2f - 1f) * half.x, ((position.y - pixels.y) / pixels.height * 2f - 1f) * half.y, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
