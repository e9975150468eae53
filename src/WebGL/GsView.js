// GS WebGL view template (three.js r110). WebGLMaker keeps the lines from the first one starting
// with "var" and writes the model meshes where __ADDGRAPH__ stands.
var scene = new THREE.Scene();
var camera = new THREE.PerspectiveCamera(45, window.innerWidth / window.innerHeight, 0.1, 1e6);
var renderer = new THREE.WebGLRenderer({ antialias: true });
var g, p, f, m;
renderer.setSize(window.innerWidth, window.innerHeight);
renderer.setClearColor(0xffffff);
document.body.appendChild(renderer.domElement);
scene.add(new THREE.AmbientLight(0x909090));
var light = new THREE.DirectionalLight(0xffffff, 0.5);
light.position.set(1, -2, 3);
scene.add(light);
function addGraph() {
	__ADDGRAPH__
}
addGraph();
var box = new THREE.Box3().setFromObject(scene);
var center = box.isEmpty() ? new THREE.Vector3() : box.getCenter(new THREE.Vector3());
var radius = box.isEmpty() ? 10 : 1.5 * box.getSize(new THREE.Vector3()).length() + 1;
var theta = -Math.PI / 4, phi = Math.PI / 6, drag = null;
camera.up.set(0, 0, 1);
function render() {
	camera.position.set(center.x + radius * Math.cos(phi) * Math.cos(theta),
		center.y + radius * Math.cos(phi) * Math.sin(theta), center.z + radius * Math.sin(phi));
	camera.lookAt(center);
	renderer.render(scene, camera);
}
renderer.domElement.addEventListener('mousedown', function (e) { drag = { x: e.clientX, y: e.clientY }; });
window.addEventListener('mouseup', function () { drag = null; });
window.addEventListener('mousemove', function (e) {
	if (!drag) return;
	theta -= (e.clientX - drag.x) * 0.01;
	phi = Math.max(-1.5, Math.min(1.5, phi + (e.clientY - drag.y) * 0.01));
	drag = { x: e.clientX, y: e.clientY };
	render();
});
renderer.domElement.addEventListener('wheel', function (e) { radius *= e.deltaY > 0 ? 1.1 : 0.9; e.preventDefault(); render(); });
window.addEventListener('resize', function () {
	camera.aspect = window.innerWidth / window.innerHeight;
	camera.updateProjectionMatrix();
	renderer.setSize(window.innerWidth, window.innerHeight);
	render();
});
render();
