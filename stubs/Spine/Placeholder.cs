namespace Spine { class Placeholder {} }
