//! The big-endian encoding that records, enums, optionals and sequences use across the ABI.

use crate::ffi::RustBuffer;

#[derive(Default)]
pub struct Writer {
    pub bytes: Vec<u8>,
}

impl Writer {
    pub fn new() -> Writer {
        Writer::default()
    }
    pub fn finish(self) -> RustBuffer {
        RustBuffer::from_vec(self.bytes)
    }
    pub fn u8(&mut self, v: u8) {
        self.bytes.push(v);
    }
    pub fn bool(&mut self, v: bool) {
        self.bytes.push(v as u8);
    }
    pub fn u16(&mut self, v: u16) {
        self.bytes.extend_from_slice(&v.to_be_bytes());
    }
    pub fn i32(&mut self, v: i32) {
        self.bytes.extend_from_slice(&v.to_be_bytes());
    }
    pub fn u32(&mut self, v: u32) {
        self.bytes.extend_from_slice(&v.to_be_bytes());
    }
    pub fn u64(&mut self, v: u64) {
        self.bytes.extend_from_slice(&v.to_be_bytes());
    }
    pub fn f64(&mut self, v: f64) {
        self.bytes.extend_from_slice(&v.to_bits().to_be_bytes());
    }
    pub fn string(&mut self, v: &str) {
        self.i32(v.len() as i32);
        self.bytes.extend_from_slice(v.as_bytes());
    }
    pub fn bytes(&mut self, v: &[u8]) {
        self.i32(v.len() as i32);
        self.bytes.extend_from_slice(v);
    }
    pub fn opt<T>(&mut self, v: Option<T>, f: impl FnOnce(&mut Writer, T)) {
        match v {
            None => self.u8(0),
            Some(v) => {
                self.u8(1);
                f(self, v);
            }
        }
    }
    pub fn opt_string(&mut self, v: Option<&str>) {
        self.opt(v, |w, s| w.string(s));
    }
    pub fn opt_u64(&mut self, v: Option<u64>) {
        self.opt(v, |w, x| w.u64(x));
    }
    pub fn seq<T>(&mut self, items: impl ExactSizeIterator<Item = T>, mut f: impl FnMut(&mut Writer, T)) {
        self.i32(items.len() as i32);
        for item in items {
            f(self, item);
        }
    }
    pub fn strings(&mut self, items: &[String]) {
        self.seq(items.iter(), |w, s| w.string(s));
    }
}

/// Encodes one value on its own, as a buffer of its own.
pub fn encode(f: impl FnOnce(&mut Writer)) -> RustBuffer {
    let mut w = Writer::new();
    f(&mut w);
    w.finish()
}

pub fn encode_vec(f: impl FnOnce(&mut Writer)) -> Vec<u8> {
    let mut w = Writer::new();
    f(&mut w);
    w.bytes
}

pub struct Reader {
    bytes: Vec<u8>,
    at: usize,
}

impl Reader {
    pub fn new(bytes: Vec<u8>) -> Reader {
        Reader { bytes, at: 0 }
    }
    fn take(&mut self, n: usize) -> &[u8] {
        let end = (self.at + n).min(self.bytes.len());
        let slice = &self.bytes[self.at..end];
        self.at = end;
        slice
    }
    fn array<const N: usize>(&mut self) -> [u8; N] {
        let mut out = [0u8; N];
        let slice = self.take(N);
        out[..slice.len()].copy_from_slice(slice);
        out
    }
    pub fn u8(&mut self) -> u8 {
        self.array::<1>()[0]
    }
    pub fn bool(&mut self) -> bool {
        self.u8() != 0
    }
    pub fn i32(&mut self) -> i32 {
        i32::from_be_bytes(self.array())
    }
    pub fn u32(&mut self) -> u32 {
        u32::from_be_bytes(self.array())
    }
    pub fn u64(&mut self) -> u64 {
        u64::from_be_bytes(self.array())
    }
    pub fn f32(&mut self) -> f32 {
        f32::from_bits(self.u32())
    }
    pub fn f64(&mut self) -> f64 {
        f64::from_bits(self.u64())
    }
    pub fn string(&mut self) -> String {
        let n = self.i32().max(0) as usize;
        String::from_utf8_lossy(self.take(n)).into_owned()
    }
    pub fn bytes(&mut self) -> Vec<u8> {
        let n = self.i32().max(0) as usize;
        self.take(n).to_vec()
    }
    pub fn opt<T>(&mut self, f: impl FnOnce(&mut Reader) -> T) -> Option<T> {
        if self.u8() == 0 {
            None
        } else {
            Some(f(self))
        }
    }
    pub fn opt_string(&mut self) -> Option<String> {
        self.opt(|r| r.string())
    }
    pub fn seq<T>(&mut self, mut f: impl FnMut(&mut Reader) -> T) -> Vec<T> {
        let n = self.i32().max(0) as usize;
        (0..n).map(|_| f(self)).collect()
    }
}
